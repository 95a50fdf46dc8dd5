/*
 * A clickable tab that toggles itself on and off, raising activation events and exposing an offset
 * of 5 when active and 0 when inactive. Clicks are ignored between the world's combat-started and
 * combat-finished events.
 */
using UnityEngine;

public class Tab : MonoBehaviour {

	public delegate void TabActivatedDelegate(Tab t);
	public delegate void TabDeactivatedDelegate(Tab t);
	
	public event TabActivatedDelegate TabActivatedEvent = delegate(Tab t){ };
	public event TabDeactivatedDelegate TabDeactviatedEvent = delegate(Tab t){ };
	
	private bool _isActive = false;
	private TextMesh _textMesh;

	private float _offset = 0;

	private bool _ignoreClick = false;

	void Awake()
	{
		_textMesh = GetComponentInChildren<TextMesh>();
		WorldEventsManager.combatStartedEvent += CombatStarted;
		WorldEventsManager.combatFinishedEvent += CombatFinished;
	}

	private void CombatStarted(CombatFormation attackers, CombatFormation defenders)
	{
		_ignoreClick = true;
	}

	private void CombatFinished(CombatFormation attackers, CombatFormation defenders)
	{
		_ignoreClick = false;
	}

	void OnDestroy()
	{
		// Unsubscribes from the static events so they no longer call into a destroyed tab.
		WorldEventsManager.combatStartedEvent -= CombatStarted;
		WorldEventsManager.combatFinishedEvent -= CombatFinished;
	}
	
	public void SetTabName(string tabName)
	{
		_textMesh.text = tabName;
	}
	
	public void SetActive()
	{
		_isActive = true;
		// The event fires before _offset changes, so listeners reading Offset during it still see
		// the old value.
		TabActivatedEvent(this);
		this._offset = 5f;
	}

	public void SetInactive()
	{
		_isActive = false;
		TabDeactviatedEvent(this);
		this._offset = 0f;
	}

	public bool IsTabActive
	{
		get
		{
			return _isActive;
		}
	}

	public float Offset
	{
		get
		{
			return _offset;
		}
	}
	
	public void OnMouseDown()
	{
		if(_ignoreClick)
			return;
		
		SFXAudioManager.Instance.PlayClick();
		
		if(_isActive)
		{
			SetInactive();
		}
		else
		{
			SetActive();
		}
	}
}
