using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lets the player click one of the offered fighters. While it waits, its prompt is shown and the
/// card hand is held inactive so no other card can be picked.
/// </summary>
public class TargetChooser : MonoBehaviour
{
	public delegate void TargetChosenDelegate(CombatCharacter target);

	private CardHand _cardHand;
	private Dictionary<GameObject, CombatCharacter> _choices = new Dictionary<GameObject, CombatCharacter>();
	private TargetChosenDelegate _callback;

	public void Init(CardHand cardHand)
	{
		_cardHand = cardHand;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Each choice's visuals carry a MouseClickCallback (CombatCharacterVisuals requires one).
	/// </summary>
	public void ChooseTarget(List<CombatCharacter> choices, TargetChosenDelegate callback)
	{
		_callback = callback;
		foreach (CombatCharacter choice in choices)
		{
			GameObject choiceGo = choice.Visuals.GetGameObject();
			_choices[choiceGo] = choice;
			choiceGo.GetComponent<MouseClickCallback>().RegisterToMouseClickedEvent(TargetClicked);
		}

		_cardHand.DeactivateCards();
		_cardHand.ForceInactive();
		gameObject.SetActive(true);
	}

	private void TargetClicked(GameObject clicked)
	{
		CombatCharacter target = _choices[clicked];
		foreach (GameObject choiceGo in _choices.Keys)
		{
			choiceGo.GetComponent<MouseClickCallback>().UnregisterToMouseClickedEvent(TargetClicked);
		}
		_choices.Clear();

		_cardHand.ReactivateAvailableCards();
		_cardHand.StopForcingInactive();
		gameObject.SetActive(false);

		_callback(target);
	}
}
