/*
 * Shows influence, notoriety and souls-to-level values on a panel that slides between a hidden and
 * a visible x. Setting influence or notoriety flashes that value in _activeColor and fades it to
 * _inactiveColor over _colorTweenTime. Update advances the slide and both colour fades each frame.
 */
using UnityEngine;

public class StatsSheet : MonoBehaviour {
	
	public TextMesh _influenceValue;
	public TextMesh _notorietyValue;
	public TextMesh _soulsToLevel;
	
	private ColorTweener _influenceColorTweener;
	private ColorTweener _notorietyColorTweener;
	
	public float _hiddenX = 100f;
	public float _visibleX = 125f;
	
	private Vector3Tweener _positionTweener = new Vector3Tweener();
	public float _tweenInTime = .5f;
	
	public Color _activeColor = Color.red;
	public Color _inactiveColor = Color.black;
	public float _colorTweenTime = 1.5f;
	
	void Start()
	{
		// A hidden-to-hidden tween gives Update a tweener from the first frame and snaps the panel
		// to its hidden x.
		_positionTweener = Tweener.Tween(GetHiddenPosition(), GetHiddenPosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
	}
	
	private Vector3 GetHiddenPosition()
	{
		// Only x differs between the two positions; y and z are kept from the current transform.
		return new Vector3(_hiddenX, transform.position.y, transform.position.z);	
	}
	
	private Vector3 GetVisiblePosition()
	{
		return new Vector3(_visibleX, transform.position.y, transform.position.z);	
	}
	
	public void Hide()
	{
		// Hide and Show tween from the current position, so reversing mid-slide continues smoothly
		// instead of jumping.
		_positionTweener = Tweener.Tween(transform.position, GetHiddenPosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
	}
	
	public void Show()
	{
		_positionTweener = Tweener.Tween(transform.position, GetVisiblePosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
	}
	
	void Update()
	{
		_positionTweener.Update();
		transform.position = _positionTweener.GetValue();
		
		if(_influenceColorTweener.IsRunning())
		{
			UpdateInfluenceColor();
		}
		if(_notorietyColorTweener.IsRunning())
		{
			UpdateNotorietyColor();
		}
	}
	
	private void UpdateInfluenceColor()
	{
		_influenceColorTweener.Update();
		_influenceValue.renderer.material.color = _influenceColorTweener.GetValue();
	}
	
	private void UpdateNotorietyColor()
	{
		_notorietyColorTweener.Update();
		_notorietyValue.renderer.material.color = _notorietyColorTweener.GetValue();
	}
	
	public void SetInfluence(int influence)
	{
		_influenceValue.text = influence.ToString();
		// Each new value restarts the fade, so repeated updates flash again from the active
		// colour.
		_influenceColorTweener = Tweener.Tween(_activeColor, _inactiveColor, _colorTweenTime, TweenAlgorithms.TweenType.Linear);
	}
	
	public void SetNotoriety(string notoriety)
	{
		_notorietyValue.text = notoriety;
		_notorietyColorTweener = Tweener.Tween(_activeColor, _inactiveColor, _colorTweenTime,  TweenAlgorithms.TweenType.Linear);
	}
	
	public void SetSoulsToLevel(int soulsToLevel)
	{
		_soulsToLevel.text = soulsToLevel.ToString();
	}
}
