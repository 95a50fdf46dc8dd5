/*
 * Floats a damage number up by _raiseHeight while scaling it from 0 to 1 and tinting it from its
 * text colour to _highColor. It then settles back to the text colour over 0.2 s during a hold of
 * _holdTime, fades to transparent over _disappearTime and destroys itself. Update moves through
 * these phases by replacing _colorTweener and using _holdTimer, and it keeps applying all three
 * tweeners every frame.
 */
using UnityEngine;

public class DamageNumber : MonoBehaviour
{
	public float _raiseHeight = 20;
	public Color _highColor;
	private Color _defaultColor;

	public TextMesh _text;

	public float _introTime = 0.5f;
	public float _holdTime = 0.5f;
	public float _disappearTime = 0.5f;

	private Vector3 _defaultPosition;
	private ColorTweener _colorTweener;
	private FloatTweener _yTweener;
	private FloatTweener _scaleTweener;

	private float _holdTimer = 0;

	void Start()
	{
		_defaultColor = _text.color;
		_defaultPosition = transform.position;
		_yTweener = Tweener.Tween(0, _raiseHeight, _introTime, TweenAlgorithms.TweenType.Linear);
		transform.localScale = Vector3.zero;
		_scaleTweener = Tweener.Tween(0, 1, _introTime, TweenAlgorithms.TweenType.Linear);
		_colorTweener = Tweener.Tween(_defaultColor, _highColor, _introTime, TweenAlgorithms.TweenType.Linear);
	}

	public void SetAmount(int amount)
	{
		// Positive amounts get a leading plus, so 5 shows "+5". Zero and negative amounts use
		// ToString unchanged, so -3 shows "-3".
		if(amount > 0)
		{
			_text.text = "+" + amount.ToString();
		}
		else
		{
			_text.text = amount.ToString();
		}
	}

	void Update()
	{
		_yTweener.Update();
		transform.position = _defaultPosition + new Vector3(0, _yTweener.GetValue(), 0);
		_scaleTweener.Update();
		transform.localScale = new Vector3(_scaleTweener.GetValue(), _scaleTweener.GetValue(), _scaleTweener.GetValue());
		_colorTweener.Update();
		_text.color = _colorTweener.GetValue();

		// While holding, the number only counts down; when the count reaches zero, the fade to
		// alpha 0 begins.
		if(_holdTimer > 0)
		{
			_holdTimer -= Time.deltaTime;
			if(_holdTimer <= 0)
			{
				Color endColor = _defaultColor;
				endColor.a = 0;
				_colorTweener = Tweener.Tween(_defaultColor, endColor, _disappearTime, TweenAlgorithms.TweenType.Linear);
			}
			return;
		}

		// A finished colour tween at zero alpha means the fade is done.
		if(!_colorTweener.IsRunning())
		{
			if(_text.color.a == 0)
			{
				Destroy(gameObject);
				return;
			}
		}

		// The intro has ended and no hold has begun, so the hold starts along with the settle back
		// from the highlight colour.
		if(!_colorTweener.IsRunning() && !_scaleTweener.IsRunning())
		{
			_holdTimer = _holdTime;
			_colorTweener = Tweener.Tween(_highColor, _defaultColor, 0.2f, TweenAlgorithms.TweenType.Linear);
		}
	}
}
