/*
 * Fades a description panel's title, text, background sprite and border in and out with one alpha
 * tween. Setup fills the texts, builds the border from the transform's x and y scale and makes
 * everything transparent. Show and Hide start tweens toward 1 or 0, and Update applies the tween
 * while it runs.
 */
using static TweenAlgorithms;
using UnityEngine;

public class DescriptionVisuals : MonoBehaviour 
{
	private bool _showing;
	public TextMesh _description;
	public TextMesh _title;
	public Border _border;
	private FilledSprite _sprite;
	public float _tweenTime = 0.15f;
	private FloatTweener _alphaTweener = new FloatTweener();

	public void Setup(string title, string description)
	{
		if(_description == null)
		{
			// A panel with no description mesh, like the bare one that SetupToOnlyDisplayTags
			// adds, skips setup; Update skips it too.
			return;
		}
		_description.text = description;
		_title.text = title;
		_sprite = GetComponent<FilledSprite>();
		_border.CreateBorder((int)transform.localScale.x, (int)transform.localScale.y);
		_description.color = new Color(1, 1, 1, 0);
		_title.color = new Color(1, 1, 1, 0);
		_sprite.SetTintColor(new Color(1, 1, 1, 0));
		_border.SetAlpha(0);
	}

	public void Show()
	{
		if(_showing)
		{
			return;
		}

		_showing = true;
		_alphaTweener = Tweener.Tween(0, 1, _tweenTime, TweenAlgorithms.TweenType.Linear);
	}

	public void Hide()
	{
		_showing = false;
		// Fading out starts from the current alpha, so hiding during a fade-in reverses smoothly
		// instead of jumping.
		_alphaTweener = Tweener.Tween(_alphaTweener.GetValue(), 0, _tweenTime, TweenAlgorithms.TweenType.Linear);
	}

	void Update()
	{
		if(_alphaTweener.IsRunning() && _description != null)
		{
			_alphaTweener.Update();
			// During a tween the texts are drawn black at the tween alpha, while the sprite keeps
			// a white tint.
			_description.color = new Color(0, 0, 0, _alphaTweener.GetValue());
			_title.color = new Color(0, 0, 0, _alphaTweener.GetValue());
			_sprite.SetTintColor(new Color(1, 1, 1, _alphaTweener.GetValue()));
			_border.SetAlpha(_alphaTweener.GetValue());
		}
	}
}
