/*
 * Slides a bordered message panel in from above its placed position on start, and on click slides
 * it back out and destroys it. Start records the placed position as the onscreen target before
 * moving the panel off. Update applies the tweener's value each frame.
 */
using UnityEngine;

public class QuickMessage : MonoBehaviour {
	
	public float _offscreenOffset = 100f;
	
	private Vector3 _offscreenPosition;
	private Vector3 _onscreenPosition;
	private Vector3Tweener _positionTweener = new Vector3Tweener();
	private bool _waitingToClear;
	
	public Border _border;
	
	void Start () {
		_onscreenPosition = transform.position;
		_offscreenPosition = transform.position + new Vector3(0f, _offscreenOffset, 0f);
		transform.position = _offscreenPosition;
		
		_border.CreateBorder((int)transform.localScale.x, (int)transform.localScale.y);
		
		_positionTweener = Tweener.Tween(_offscreenPosition, _onscreenPosition, .5f, TweenAlgorithms.TweenType.EaseOutBack);		
	}
	
	void Update () {
		if(_positionTweener.IsRunning())
		{
			_positionTweener.Update();
			transform.position = _positionTweener.GetValue();
			
			if(!_positionTweener.IsRunning() && _waitingToClear)
			{
				// The object is destroyed only after the exit tween ends, so the slide-out is
				// visible.
				Destroy(gameObject);
			}
		}
	}
	
	void OnMouseDown(){
		_positionTweener = Tweener.Tween(_onscreenPosition, _offscreenPosition, .5f, TweenAlgorithms.TweenType.EaseInBack);
		_waitingToClear = true;
	}
}
