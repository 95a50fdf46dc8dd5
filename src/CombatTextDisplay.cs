/*
 * Shows a name and a description as two text meshes that pop in, stay for a while, then shrink
 * away and destroy their game object. Init sets the texts and colour and starts a 0-to-1 scale
 * tween. Update then runs a three-state machine: Appearing applies that tween each frame, Visible
 * counts down _visibleTimer, and Disappearing applies a fresh 1-to-0 tween. Init must run before
 * the first Update, because Appearing is the default state and it reads the tweener that Init
 * creates.
 */
using UnityEngine;

public class CombatTextDisplay : MonoBehaviour
{
	public float _appearTime = 0.5f;
	public float _visibleTimer = 1.0f;
	public float _disappearTime = 0.5f;

	public TextMesh _nameMesh;
	public TextMesh _descriptionMesh;

	private float _timer;

	private FloatTweener _scaleTweener;
	
	private enum State
	{
		Appearing,
		Visible,
		Disappearing
	}
	private State _state;

	public void Init(string name, string description, Color textColor)
	{
		_nameMesh.text = name;
		_nameMesh.color = textColor;
		_descriptionMesh.text = description;
		_descriptionMesh.color = textColor;

		_state = State.Appearing;
		_scaleTweener = Tweener.Tween(0, 1f, _appearTime, TweenAlgorithms.TweenType.EaseOutBack);

		// Both texts start at zero size; the tweener grows them from the first Appearing frame.
		_nameMesh.transform.localScale = new Vector3(0, 0, 1);
		_descriptionMesh.transform.localScale = new Vector3(0, 0, 1);
	}

	void Update()
	{
		switch(_state)
		{
		case State.Appearing:
			UpdateAppearing();
			break;
		case State.Visible:
			UpdateVisible();
			break;
		case State.Disappearing:
			UpdateDisappearing();
			break;
		}
	}

	void UpdateAppearing()
	{
		_scaleTweener.Update();
		float amount = _scaleTweener.GetValue();
		_nameMesh.transform.localScale = new Vector3(amount, amount, 1);
		_descriptionMesh.transform.localScale = new Vector3(amount, amount, 1);

		if(!_scaleTweener.IsRunning())
		{
			// The visible countdown only starts once the pop-in tween has finished, so the whole
			// display lasts about _appearTime + _visibleTimer + _disappearTime, which is 2 seconds
			// with the defaults.
			_timer = _visibleTimer;
			_state = State.Visible;
		}
	}

	void UpdateVisible()
	{
		_timer -= Time.deltaTime;
		if(_timer <= 0)
		{
			_scaleTweener = Tweener.Tween(1, 0, _disappearTime, TweenAlgorithms.TweenType.EaseInBack);
			_state = State.Disappearing;
		}
	}

	void UpdateDisappearing()
	{
		_scaleTweener.Update();
		float amount = _scaleTweener.GetValue();
		_nameMesh.transform.localScale = new Vector3(amount, amount, 1);
		_descriptionMesh.transform.localScale = new Vector3(amount, amount, 1);
		
		if(!_scaleTweener.IsRunning())
		{
			// Once the shrink tween ends, the display removes itself, so whoever spawned it does
			// not need to destroy it.
			Destroy(gameObject);
		}
	}
}
