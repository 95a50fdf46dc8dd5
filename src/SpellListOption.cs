/*
 * One row of the spell list: it shows an action's name coloured by its state and keeps a hidden
 * spell card underneath that appears while the pointer is over the row. On click, it adds the
 * action to the SpellList if the option is Accessible. Init must run before any mouse input, since
 * it builds the card.
 */
using UnityEngine;

public class SpellListOption : MonoBehaviour {
	public enum OptionState{
		Active, Available, Accessible
	}
	
	private OptionState _state;
	public TextMesh _nameText;
	public float kHeightOffset = .4f;
	
	private GameAction.IAction _myAction;
	private SpellCard _mySpellCard;
	private SpellList _spellList;
	private MouseOverDescription _mouseOverDescription;
	
	public void Init(GameAction.IAction myAction, OptionState state, SpellList spellList)
	{
		_myAction = myAction;
		_state = state;
		_nameText.text= myAction.Name;
		_spellList = spellList;
	
		SetupSpellCard();
		
		ColorTextBasedOnState();
	}
	
	private void SetupSpellCard()
	{
		CreateSpellCard();
		SetupSpellCardOptions();
		PositionSpellCard();
	}
		
	private void CreateSpellCard()
	{
		GameObject prefab = Instantiate( Resources.Load("UI/SpellCard"), transform.position, Quaternion.identity) as GameObject;
		prefab.transform.parent = transform;
		_mySpellCard = prefab.GetComponent<SpellCard>();
		
		// Removing the card's collider stops Unity sending mouse events to the card, so hovering
		// and clicking are handled by this row.
		Destroy(prefab.GetComponent<BoxCollider>());
		
		// With ManagePosition off, the card stays where PositionSpellCard puts it and only its
		// fades run.
		_mySpellCard.ManagePosition = false;

		_mouseOverDescription = prefab.GetComponent<MouseOverDescription>();
	}
	
	private void SetupSpellCardOptions()
	{
		DescriptionDetails details = DescriptionManager.GetDescription(_myAction.Name);
		_mySpellCard.SetupSpellCard(details._title, details.UpdatedDescription, _myAction);
		
		// The description object is needed only for its text and is destroyed once that has been
		// copied.
		Destroy(details.gameObject);
		
		_mySpellCard.SetActive();
		_mySpellCard.InstantHide();
	}
	
	private void PositionSpellCard()
	{
		// Drops the card below the name by its x scale times kHeightOffset, so a scale of 100
		// gives 40 units, and shifts z by a tiny amount.
		_mySpellCard.transform.position = _nameText.transform.position + new Vector3(0, -_mySpellCard.transform.localScale.x * kHeightOffset, -.0001f);
		_mySpellCard.transform.parent = transform;
	}
	
	private void ColorTextBasedOnState()
	{
		switch(_state)
		{
		case OptionState.Active:
			_nameText.renderer.material.color = new Color(1f, 0f, 0f, 1f);
			break;
		case OptionState.Available:
			_nameText.renderer.material.color = new Color(0, 0, 0, 1f);
			break;
		case OptionState.Accessible:
			_nameText.renderer.material.color = new Color(0, .5f, 0f, 1f);
			break;
		default:
			break;
		}
	}

	void OnMouseEnter(){
		_mySpellCard.Show();
		_mouseOverDescription.OnMouseEnter();
	}
	
	void OnMouseExit(){
		_mySpellCard.Hide();
		_mouseOverDescription.OnMouseExit();
	}
	
	void OnMouseDown(){
		if(_state == OptionState.Accessible)
		{
			_mouseOverDescription.OnMouseExit();
			
			SFXAudioManager.Instance.PlayClick();
			
			_spellList.AddSpell(_myAction, _mySpellCard.transform.position);
		}
		else
		{	
			SFXAudioManager.Instance.PlayError();
		}
	}
}
