using UnityEngine;
using System.Collections.Generic;
using GameAction;

/// <summary>
/// The sorcerer's action picker: the player's cards. When the sorcerer's turn to pick comes, the
/// combat hand is shown; each card clicked is prepared at once (its cost is paid and its target
/// chosen) and joins the combo, a card clicked in the combo goes back and is refunded, and the end
/// turn button hands the combo back. After the fight the world hand is given back.
/// </summary>
public class InputActionPicker : MonoBehaviour, IActionPicker
{
	private CardHand _cardHand;
	private Tab _combatTab;
	private Tab _worldTab;
	private SimpleButton _endTurnButton;
	private CombatSpellPicker _spellPicker;

	private ActionPickerSpace.CombatActionPicked _pickedCallback;
	private List<ICombatAction> _actions;
	private List<CombatCharacter> _allies;
	private List<CombatCharacter> _enemies;
	private bool _requiresRanged;
	private CombatCharacter _owner;
	private List<ICombatAction> _pickedActions = new List<ICombatAction>();
	private int _actionsPreparing;

	public void Init(CardHand cardHand, Tab combatTab, Tab worldTab, SimpleButton endTurnButton, SorcererManaSystem manaSystem)
	{
		_cardHand = cardHand;
		_combatTab = combatTab;
		_worldTab = worldTab;
		_endTurnButton = endTurnButton;
		_spellPicker = new CombatSpellPicker(cardHand);

		_cardHand.ActionPickedEvent += ActionPicked;
		_cardHand.ActionReturnedEvent += ActionReturned;
		_endTurnButton._mouseDownEvent += EndTurnPressed;
		_endTurnButton.gameObject.SetActive(false);

		// Mana can change while picking (a refund, an artifact reacting to a pick), which changes
		// which cards can be afforded.
		manaSystem.FireManaChangedEvent += ManaChanged;
		manaSystem.EarthManaChangedEvent += ManaChanged;
		manaSystem.WaterManaChangedEvent += ManaChanged;
	}

	public void BeginPickingAction(List<ICombatAction> actions, List<CombatCharacter> allies, List<CombatCharacter> enemies, ActionPickerSpace.CombatActionPicked combatAction, bool requiresRanged, CombatCharacter owner)
	{
		_pickedCallback = combatAction;
		_actions = actions;
		_allies = allies;
		_enemies = enemies;
		_requiresRanged = requiresRanged;
		_owner = owner;
		_pickedActions.Clear();

		_worldTab.SetInactive();
		_combatTab.SetActive();
		_cardHand.ShowHand();
		_cardHand.StopForcingInactive();
		_cardHand.PickingBegan();
		_endTurnButton.gameObject.SetActive(true);

		UpdateCards();
	}

	/// <summary>
	/// A card is playable when it is affordable (and ranged, when only ranged actions are allowed)
	/// and, for actions that need the sorcerer's focus, when no focus action is picked yet. Picked
	/// cards stay in the combo as they are. Nothing changes while a picked card waits for its
	/// target, since the target chooser holds the hand inactive until then.
	/// </summary>
	private void UpdateCards()
	{
		if (_actionsPreparing > 0)
		{
			return;
		}

		List<ICombatAction> usableActions = ActionFilter.FilterActions(_actions, _requiresRanged);
		bool focusUsed = _pickedActions.Exists(picked => picked.RequiresFocus());

		foreach (ICombatAction action in _actions)
		{
			if (_pickedActions.Contains(action))
			{
				continue;
			}

			if (usableActions.Contains(action) && !(focusUsed && action.RequiresFocus()))
			{
				_cardHand.AddActiveAction(action);
			}
			else
			{
				_cardHand.AddInactiveAction(action);
			}
		}
		_cardHand.FinishAddingCards();
	}

	/// <summary>
	/// Preparing pays for the action and starts its target picking, which may wait for a click.
	/// </summary>
	private void ActionPicked(IAction action)
	{
		// Not our turn to pick: the card goes straight back to the hand.
		if (_pickedCallback == null)
		{
			_cardHand.ClearComboCards();
			return;
		}

		ICombatAction combatAction = action as ICombatAction;
		_pickedActions.Add(combatAction);
		_actionsPreparing++;
		combatAction.PrepareForExecute(_allies, _enemies, ActionPrepared);
	}

	private void ActionPrepared()
	{
		_actionsPreparing--;
		UpdateCards();
	}

	/// <summary>
	/// The hand has already refunded the action.
	/// </summary>
	private void ActionReturned(IAction action)
	{
		_pickedActions.Remove(action as ICombatAction);
		UpdateCards();
	}

	private void ManaChanged(int delta)
	{
		if (_pickedCallback != null)
		{
			UpdateCards();
		}
	}

	/// <summary>
	/// Ignored while a picked card still waits for its target. The combo goes back as one action
	/// (or null when nothing was picked), so the combat counts the sorcerer's pick once.
	/// </summary>
	private void EndTurnPressed()
	{
		if (_pickedCallback == null || _actionsPreparing > 0)
		{
			return;
		}

		ActionPickerSpace.CombatActionPicked callback = _pickedCallback;
		_pickedCallback = null;
		_endTurnButton.gameObject.SetActive(false);
		_cardHand.DeactivateCards();
		_cardHand.ForceInactive();

		callback(_pickedActions.Count > 0 ? new PickedActions(_owner, new List<ICombatAction>(_pickedActions)) : null);
	}

	public void BeginCombat()
	{
	}

	public void EndCombat()
	{
		_pickedCallback = null;
		_endTurnButton.gameObject.SetActive(false);
		_cardHand.ClearComboCards();
		_cardHand.StopForcingInactive();
		_combatTab.SetInactive();
		_worldTab.SetActive();
	}

	public void EndTurn()
	{
		_cardHand.ClearComboCards();
	}

	public void AddAction(ICombatAction action)
	{
		_spellPicker.AddSpell(action);
	}

	/// <summary>
	/// The combo handed to the combat. Its actions were prepared when they were picked, so it
	/// prepares and runs as nothing; the action runner takes its actions in as nested actions,
	/// which it does not prepare again, and runs them each in its own phase.
	/// </summary>
	private class PickedActions : ICombatAction
	{
		private List<ICombatAction> _actions;

		public PickedActions(CombatCharacter owner, List<ICombatAction> actions)
		{
			Owner = owner;
			_actions = actions;
		}

		public event ActionExecutedDelegate ActionExecutedEvent { add { } remove { } }
		public event System.Action ActionFinishedExecutingEvent { add { } remove { } }

		public string Name { get { return string.Empty; } }
		public CombatCharacter Owner { get; private set; }

		public void MakeActionUseable(CombatCharacter character, IWorldSpellPicker wSpellPicker, ICombatSpellPicker cSpellPicker) { }
		public void MakeActionUseable(CombatCharacter character, IWorldSpellPicker wSpellPicker, ICombatSpellPicker cSpellPicker, Vector3 startPosition) { }
		public string UpdateDescription(string description) { return description; }
		public bool CanAfford() { return true; }

		public void PrepareForExecute(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionSpace.FinishedPreparingToExecute callback)
		{
			callback();
		}

		public void Execute(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionSpace.FinishedExecuting callback)
		{
			callback();
		}

		public List<ICombatAction> GetNestedActions() { return _actions; }
		public void DelayActionExecution(float amount) { }
		public void SetOwnerVisuals(ICombatCharacterVisuals visuals) { }
		public bool IsRanged() { return true; }
		public bool IsFirstStrike() { return false; }
		public string GetDescription() { return string.Empty; }
		public void Unpurchase() { }
		public void SetRequiresFocus() { }
		public bool RequiresFocus() { return false; }
		public bool IsPlayerAction() { return Owner == GlobalPlayer.PlayerCombatCharacter; }
	}
}
