/*
 * Keeps the stack of spell cards committed to the current combo, laid out downward from
 * _topCardPosition in order of each card's order-by value. Each card that has an action gets a
 * mouse-down hook that returns it to the CardHand, plus a helper that wires its action's events.
 * When the action executes, the card moves to the hand's active position; when the action
 * finishes, the card leaves the combo and is released to the hand. Three collider-less stub cards
 * stand for the enemy, ally and ally first-strike attack phases, and they move or hide on
 * WorldEventsManager events. Show and Hide touch all three stubs, so ManageCombatHelperCards must
 * run before AddCard, RemoveCards, Show or Hide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ComboCards : MonoBehaviour
{
	public Vector3 _topCardPosition;
	public float _yOffset = 100;
	private List<SpellCard> _spellCards = new List<SpellCard>();

	private Dictionary<SpellCard, ActionExecutionEventHelper> _cardToEventHelper = new Dictionary<SpellCard, ActionExecutionEventHelper>();
	/// <summary>
	/// Subscribes a card's action events when constructed and keeps the two delegate instances,
	/// because anonymous delegates can only be unsubscribed with the same instance.
	/// </summary>
	private class ActionExecutionEventHelper
	{
		public ActionExecutionEventHelper(GameAction.ActionExecutedDelegate actionExecutedDel, Action actionFinishedDel, SpellCard spellCard)
		{
			spellCard.ActiveAction.ActionExecutedEvent += actionExecutedDel;
			spellCard.ActiveAction.ActionFinishedExecutingEvent += actionFinishedDel;
			_actionExecutedDel = actionExecutedDel;
			_actionFinishedDel = actionFinishedDel;
		}
		
		public void Unsubscribe(SpellCard card)
		{
			card.ActiveAction.ActionExecutedEvent -= _actionExecutedDel;
			card.ActiveAction.ActionFinishedExecutingEvent -= _actionFinishedDel;
		}
		
		private GameAction.ActionExecutedDelegate _actionExecutedDel;
		private Action _actionFinishedDel;
	}


	public List<SpellCard> Cards
	{
		get
		{
			return _spellCards;
		}
	}


	private SpellCard _enemyCard;
	private SpellCard _allyCard;
	private SpellCard _allyFirstStrikeCard;
	private bool _manageCombatHelperCards;

	private CardHand _myCardHand;

	public void Init(CardHand myCardHand)
	{
		_myCardHand = myCardHand;
	}

	/// <summary>
	/// CreateStubCards ends up adding the stubs through AddCard, so the final Hide takes them back
	/// out; the stubs therefore start hidden.
	/// </summary>
	public void ManageCombatHelperCards()
	{
		CreateStubCards();
		_manageCombatHelperCards = true;
		Hide();
	}

	public void AddCard(SpellCard spellCard)
	{
		// This check also ends the recursion through Show. Show calls AddCard for each stub, and a
		// stub already in the list returns here.
		if(_spellCards.Contains(spellCard))
		{
			return;
		}

		if(spellCard.ActiveAction != null)
		{
			spellCard.MouseDownEvent += ReturnCard;
			// Each lambda captures its own spellCard, so one handler pair serves exactly one card.
			_cardToEventHelper[spellCard] = new ActionExecutionEventHelper(delegate { ActionExecuted(spellCard); }, delegate { ActionFinishedExecuting(spellCard); }, spellCard);
		}

		_spellCards.Add(spellCard);
		ArrangeCards();

		spellCard.gameObject.SetActive(true);

		Show();
	}

	private void ReturnCard(GameAction.IAction activeAction, SpellCard spellCard)
	{
		// While the hand is held inactive (the turn is ended, or a target is being picked) the combo
		// stays as it is, so a card paid for cannot be refunded and still be cast.
		if(_myCardHand.IsForcedInactive)
		{
			return;
		}
		RemoveCard(spellCard);
		// Only cards that have an action were hooked to this handler, so their helper entry exists
		// here.
		_cardToEventHelper[spellCard].Unsubscribe(spellCard);
		_cardToEventHelper.Remove(spellCard);
		_myCardHand.ReturnCard(activeAction, spellCard);
	}

	void ActionExecuted(SpellCard card)
	{
		card.MoveToWorldPosition(_myCardHand.GetActivePosition() + new Vector3(0, 0, -100));
		((ICombatAction)card.ActiveAction).DelayActionExecution(1);
	}

	void ActionFinishedExecuting(SpellCard card)
	{
		// A card whose helper was already dropped, for example one returned by ReturnCard, is
		// ignored.
		if(!_cardToEventHelper.ContainsKey(card))
		{
			return;
		}
		RemoveCard(card);
		_myCardHand.ReleaseCardFromCombo(card);
		_cardToEventHelper[card].Unsubscribe(card);
		_cardToEventHelper.Remove(card);
	}
	

	void ArrangeCards()
	{
		// The stubs have forced values: first strike (1) sorts above enemy (2), and enemy sorts
		// above ally (4). Other cards slot in by their own values.
		_spellCards = _spellCards.OrderBy(card => card.GetOrderByValue()).ToList();
		for(int i = 0; i < _spellCards.Count; ++i)
		{
			// Card i goes i*_yOffset below the top position and 0.1*i lower in z than this object.
			// With the default offset, the third card (i = 2) lands 200 units down at z - 0.2.
			_spellCards[i].MoveToWorldPosition(new Vector3(_topCardPosition.x, _topCardPosition.y - i * _yOffset, transform.position.z + -0.1f * i));
		}
	}

	void Update()
	{
		// Every held card is re-activated each frame, so a card deactivated elsewhere still shows
		// while it is in the combo.
		foreach(SpellCard card in _spellCards)
		{
			card.gameObject.SetActive(true);
		}
	}

	public void RemoveCards()
	{
		// The list is copied because RemoveCard removes items from _spellCards during the loop.
		foreach(SpellCard card in new List<SpellCard>(_spellCards))
		{
			RemoveCard(card);
		}

		if(_manageCombatHelperCards)
		{
			AddStubCards();
		}
		Hide();
	}

	private void RemoveCard(SpellCard spellCard)
	{
		spellCard.MouseDownEvent -= ReturnCard;
		_spellCards.Remove(spellCard);
	}

	/// <summary>
	/// The enemy stub is always added; the ally stubs are added only when they are not hidden.
	/// </summary>
	void AddStubCards()
	{
		AddCard(_enemyCard);
		if(!_allyCard.IsHidden)
		{
			AddCard(_allyCard);
		}
		if(!_allyFirstStrikeCard.IsHidden)
		{
			AddCard(_allyFirstStrikeCard);
		}
	}

	public bool HoldsCard(SpellCard card)
	{
		return _spellCards.Contains(card);
	}

	void CreateStubCards()
	{
		_enemyCard = CreateStubSpellCard("Enemies Attack");
		_enemyCard.SetForcedOrderByValue(2);
		WorldEventsManager.DefendersAttackingEvent += MoveEnemyAttackCardDown;
		WorldEventsManager.DefendersFinishedAttackingEvent += HideAttackCard;
		
		_allyCard = CreateStubSpellCard("Allies Attack");
		_allyCard.SetForcedOrderByValue(4);
		WorldEventsManager.AlliesBeginAttackingEvent += MoveAllyAttackCardDown;
		WorldEventsManager.AlliesFinishedAttackingEvent += HideAllyCard;
		
		_allyFirstStrikeCard = CreateStubSpellCard("Allies First Strike");
		_allyFirstStrikeCard.SetForcedOrderByValue(1);
		WorldEventsManager.AlliesBeginFirstStrikeEvent += MoveAllyFirstStrikeAttackCardDown;
		WorldEventsManager.AlliesFinishedFirstStrikeEvent += HideAllyFirstStrikeCard;

		AddStubCards();
	}

	/// <summary>
	/// These handlers are attached to WorldEventsManager events through the type, so they are
	/// removed here to stop them reaching a destroyed component.
	/// </summary>
	void OnDestroy()
	{
		WorldEventsManager.DefendersAttackingEvent -= MoveEnemyAttackCardDown;
		WorldEventsManager.DefendersFinishedAttackingEvent -= HideAttackCard;
		
		WorldEventsManager.AlliesBeginAttackingEvent -= MoveAllyAttackCardDown;
		WorldEventsManager.AlliesFinishedAttackingEvent -= HideAllyCard;
		
		WorldEventsManager.AlliesBeginFirstStrikeEvent -= MoveAllyFirstStrikeAttackCardDown;
		WorldEventsManager.AlliesFinishedFirstStrikeEvent -= HideAllyFirstStrikeCard;
	}

	void MoveEnemyAttackCardDown()
	{
		_enemyCard.MoveToWorldPosition(_myCardHand.GetActivePosition() + new Vector3(0, 0, -100));
	}

	void HideAttackCard()
	{
		_enemyCard.Hide();
	}

	void MoveAllyAttackCardDown()
	{
		_allyCard.MoveToWorldPosition(_myCardHand.GetActivePosition() + new Vector3(0, 0, -100));
	}
	
	void HideAllyCard()
	{
		_allyCard.Hide();
	}

	void MoveAllyFirstStrikeAttackCardDown()
	{
		_allyFirstStrikeCard.MoveToWorldPosition(_myCardHand.GetActivePosition() + new Vector3(0, 0, -100));
	}
	
	void HideAllyFirstStrikeCard()
	{
		_allyFirstStrikeCard.Hide();
	}

	SpellCard CreateStubSpellCard(string title)
	{
		GameObject cardGO = Instantiate(Resources.Load("UI/SpellCard"), transform.position, Quaternion.identity) as GameObject;
		SpellCard enemyCard = cardGO.GetComponent<SpellCard>();
		enemyCard._title.text = title;
		enemyCard._description.text = string.Empty;
		// Removing the BoxCollider takes the stub out of collider-based mouse picking.
		Destroy(cardGO.GetComponent<BoxCollider>());
		return enemyCard;
	}

	public void Hide()
	{
		_enemyCard.Hide();
		_allyCard.Hide();
		_allyFirstStrikeCard.Hide();

		// The stubs are taken out of the list, but the remaining cards are not rearranged here.
		RemoveCard(_enemyCard);
		RemoveCard(_allyCard);
		RemoveCard(_allyFirstStrikeCard);
	}

	public void Show()
	{
		AddCard(_enemyCard);
		_enemyCard.Show();

		// If the formation is only the player (count 1), both checks return false and only the
		// enemy stub shows.
		if(ShouldShowAllyAttack())
		{
			_allyCard.Show();
			AddCard(_allyCard);
		}
		if(ShouldShowAllyFirstStrike())
		{
			_allyFirstStrikeCard.Show();
			AddCard(_allyFirstStrikeCard);
		}

		ArrangeCards();

	}

	bool ShouldShowAllyAttack()
	{
		if(GlobalPlayer.PlayerCombatCharacter == null || GlobalPlayer.PlayerCombatCharacter.Formation.Characters.Count <= 1)
		{
			return false;
		}

		foreach(CombatCharacter character in GlobalPlayer.PlayerCombatCharacter.Formation.Characters)
		{
			if(character != GlobalPlayer.PlayerCombatCharacter && character.HasNonFirstStrikeCapability())
			{
				return true;
			}
		}

		return false;
	}

	bool ShouldShowAllyFirstStrike()
	{
		if(GlobalPlayer.PlayerCombatCharacter == null || GlobalPlayer.PlayerCombatCharacter.Formation.Characters.Count <= 1)
		{
			return false;
		}
		
		foreach(CombatCharacter character in GlobalPlayer.PlayerCombatCharacter.Formation.Characters)
		{
			if(character != GlobalPlayer.PlayerCombatCharacter && character.HasFirstStrikeCapability())
			{
				return true;
			}
		}

		return false;
	}
}
