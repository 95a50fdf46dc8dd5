/*
 * Drives a single spell card on screen: it tweens position, scale and colour each frame, grows on
 * hover, pulses when its action executes, and can be greyed out, faded away or shown again. Owners
 * set it up with SetupSpellCard and then steer it through the public move, hide and activation
 * methods. Update applies the tweeners and rebuilds the description from the action. When
 * ManagePosition is false, only colour is tweened and placement and scale are left to the owner.
 */
using UnityEngine;

public class SpellCard : MonoBehaviour {

	public delegate void MouseOverDelegate(SpellCard card);
	public event MouseOverDelegate MouseOverEvent = delegate(SpellCard a) {};
	
	public delegate void MouseDownDelegate(GameAction.IAction action, SpellCard card);
	public event MouseDownDelegate MouseDownEvent = delegate(GameAction.IAction a, SpellCard b) {};
	
	public delegate void MouseExitDelegate();
	public event MouseExitDelegate MouseExitEvent = delegate() {};
	
	public TextMesh _title;
	public TextMesh _description;
	
	private string _baseDescription;
	
	public float _maxScale = 1.2f;
	private Vector2 _scaleParams;
	
	private FloatTweener _scaleTweener = new FloatTweener();
	
	private float _currentScale = 1.0f;
	public float _scaleTime = .5f;
	
	private GameAction.IAction _activeAction;
	
	private float _zPosition;
	
	
	public bool IsActive
	{
		get
		{
			return !_inactive;
		}
	}
	
	public bool ManagePosition
	{
		get;
		set;
	}

	public Vector3 BasePosition
	{
		get;
		set;
	}
	
	public GameAction.IAction ActiveAction
	{
		get
		{
			return _activeAction;
		}
	}
	
	private bool _over = false;
	private bool _inactive = false;
	
	private Vector3Tweener _positionTweener = new Vector3Tweener();
	private ColorTweener _colorTweener = new ColorTweener();
	public float _moveTime = .5f;
	
	private MouseOverDescription _mouseOverDescription;
	
	private bool _useBasePosition = true;

	private bool _reactingToClick = false;

	private bool _inactiveFaked = false;

	private int _forcedOrderByValue = 0;

	public bool IsHidden
	{
		get
		{
			return _isHidden;
		}
	}

	private bool _isHidden = false;
	
	void Awake(){
		_scaleParams = new Vector2(transform.localScale.x, transform.localScale.y);
		// Starts a scale tween from 1 to 1 so the scale tweener has a value before the first
		// hover.
		_scaleTweener = Tweener.Tween(_currentScale, 1.0f, _scaleTime, TweenAlgorithms.TweenType.Linear);
		
		//And set up the initial position
		MoveToLocalPosition(transform.position);
		
		_zPosition = transform.position.z;
		
		ManagePosition = true;
		
		_mouseOverDescription = GetComponent<MouseOverDescription>();
		_mouseOverDescription.OffsetDescriptionFromMyPosition(new Vector3(0, 67, 0));
	}
	
	public void SetStartPosition(Vector3 startPosition)
	{
		transform.position = startPosition;
		
		// Zeroing BasePosition and tweening from the new position to itself makes the card sit
		// there at once. The direct Update call applies it in this frame.
		BasePosition = Vector3.zero;
		MoveToWorldPosition(transform.position);
		Update();
	}
	
	public void MoveToLocalPosition(Vector3 newPosition)
	{
		// Local moves tween relative to BasePosition: the start is the current position minus the
		// base, and Update adds the base back and forces z to _zPosition.
		_positionTweener = Tweener.Tween(transform.position - BasePosition, newPosition, _moveTime, TweenAlgorithms.TweenType.EaseOutQuad);
		_useBasePosition = true;
	}
	
	public void MoveToWorldPosition(Vector3 newPosition)
	{
		_positionTweener = Tweener.Tween(transform.position, newPosition, _moveTime, TweenAlgorithms.TweenType.EaseOutQuad);
		_useBasePosition = false;
	}
	
	public void SetZPosition(float newPosition)
	{
		_zPosition = newPosition;
	}
	
	public void SetupSpellCard(string title, string description, GameAction.IAction activeAction)
	{
		_title.text = title;
		_baseDescription = description;
		_description.text = description;
		_activeAction = activeAction;
		
		_activeAction.ActionExecutedEvent += ActionPlayed;

		_mouseOverDescription.Init( title );
		
		gameObject.name = _title.text + "SpellCard";
	}

	void ActionPlayed()
	{
		_reactingToClick = true;
		// Click pulse: the card scales from slightly above its current scale up to _maxScale, then
		// UpdateScaleTweener shrinks it back to 1. While _reactingToClick is set, hover and exit
		// are ignored so they can't cut the pulse short.
		_scaleTweener = Tweener.Tween(_currentScale + 0.1f, _maxScale, _scaleTime + 0.25f, TweenAlgorithms.TweenType.Linear);
	}
	
	void OnMouseOver(){
		if(_reactingToClick)
			return;
		MouseOverEvent(this);
		
		// The grow tween starts only on the first frame of a hover, because OnMouseOver is called
		// every frame the pointer stays over the card.
		if(!_over){
			_scaleTweener = Tweener.Tween(_currentScale, _maxScale, _scaleTime, TweenAlgorithms.TweenType.Linear);
		}
		
		_over = true;
	}
	
	void OnMouseExit(){
		if(_reactingToClick)
			return;
		
		_scaleTweener = Tweener.Tween(_currentScale, 1.0f, _scaleTime, TweenAlgorithms.TweenType.Linear);
		_over = false;
		MouseExitEvent();
	}
	
	void OnMouseDown(){
		MouseDownEvent(_activeAction, this);
	}
	
	void Update(){
		if(_colorTweener.IsRunning())
		{
			UpdateColorTweener();
		}
		// Colour fades still run when ManagePosition is off; scale and position are left to
		// whoever owns the card.
		if(!ManagePosition)
			return;
		
		if(_scaleTweener.IsRunning()){
			UpdateScaleTweener();
		}
		
		_positionTweener.Update();
		if(_useBasePosition)
		{
			transform.position = new Vector3( _positionTweener.GetValue().x, _positionTweener.GetValue().y, _zPosition) + BasePosition;
		}
		else
		{
			transform.position = new Vector3(_positionTweener.GetValue().x, _positionTweener.GetValue().y, _positionTweener.GetValue().z);
		}
		
		
		if(_activeAction != null){
			// The description is rebuilt from the stored base text each frame, so the action's
			// changes don't pile onto earlier ones.
			_description.text = _activeAction.UpdateDescription(_baseDescription);
		}
	}
	
	private void UpdateScaleTweener()
	{
		_scaleTweener.Update();
		_currentScale = _scaleTweener.GetValue();
		transform.localScale = new Vector3(_currentScale * _scaleParams.x, _currentScale * _scaleParams.y, transform.localScale.z);

		// When the click pulse reaches its peak, this starts the shrink back to normal size and
		// clears the flag.
		if (!_scaleTweener.IsRunning() && _reactingToClick)
		{
			_scaleTweener = Tweener.Tween (_currentScale, 1.0f, _scaleTime + 0.25f, TweenAlgorithms.TweenType.Linear);
			_reactingToClick = false;
		}
	}
	
	public void Blink(){
		_colorTweener = Tweener.Tween(new Color(.8f, .8f, .8f, 1.0f), new Color(1f, 1f, 1f, 1f), .5f, TweenAlgorithms.TweenType.Linear);
	}
	
	void UpdateColorTweener()
	{
		_colorTweener.Update();
		renderer.material.color = _colorTweener.GetValue();
		
		if(!_colorTweener.IsRunning())
		{
			// Text is re-enabled only when a fade ends fully opaque, as after Show or Blink; after
			// Hide the alpha is 0, so the text stays off.
			if(renderer.material.color.a == 1.0f)
			{
				_description.gameObject.SetActive(true);
				_title.gameObject.SetActive(true);
			}

		}
	}
	
	public void SetInactive(){
		renderer.material.color = new Color(.6f, .6f, .6f, 1.0f);
		// Swaps in a fresh colour tweener in place of any fade that is under way.
		_colorTweener = new ColorTweener();					
		_inactive = true;
	}
	
	public void SetActive(){
		renderer.material.color = new Color(1f, 1f, 1f, 1f);
		_inactive = false;
	}
	
	public void InstantHide()
	{
		renderer.material.color = new Color(1f,1f,1f,0f);
		_description.gameObject.SetActive(false);
		_title.gameObject.SetActive(false);	
	}
	
	public void Hide()
	{
		 _colorTweener = Tweener.Tween(renderer.material.color, new Color(1f,1f,1f,0f), .05f, TweenAlgorithms.TweenType.Linear);
		_description.gameObject.SetActive(false);
		_title.gameObject.SetActive(false);
		_isHidden = true;
	}
	
	public void Show()
	{
		_colorTweener = Tweener.Tween(renderer.material.color, new Color(1f,1f,1f,1f), .05f, TweenAlgorithms.TweenType.Linear);
		_isHidden = false;
	}

	public int GetOrderByValue()
	{
		// A forced value of 0 counts as unset, so a card can't be forced to 0. First-strike combat
		// actions sort at 0 and everything else at 3.
		if( _forcedOrderByValue != 0 )
		{
			return _forcedOrderByValue;
		}

		if( _activeAction is ICombatAction &&
		    (_activeAction as ICombatAction).IsFirstStrike() )
		{
			return 0;
		}

		return 3;
	}

	public void FakeInactive()
	{
		// A fake is remembered only if the card was active, so ActivateFackInactive restores cards
		// that this method greyed and leaves genuinely inactive ones grey.
		if(!_inactive)
		{
			_inactiveFaked = true;
		}
			
		SetInactive();
	}

	public void ActivateFackInactive()
	{
		if( _inactiveFaked == true )
		{
			SetActive();
			_inactiveFaked = false;
		}
	}

	public void SetForcedOrderByValue(int orderByValue)
	{
		_forcedOrderByValue = orderByValue;
	}
}
