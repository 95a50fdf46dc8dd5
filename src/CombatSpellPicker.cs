/*
 * Adds a combat spell to the card hand, as active if it can be afforded and inactive if not, then
 * lays the hand out straight away, so each added spell triggers a full layout.
 */
using UnityEngine;
using GameAction;

public class CombatSpellPicker : ICombatSpellPicker
{
    private CardHand _cardHand;

    public CombatSpellPicker(CardHand cardHand)
    {
        _cardHand = cardHand;
    }

    public void AddSpell(ICombatAction action)
    {
        if (action.CanAfford())
        {
            _cardHand.AddActiveAction(action);
        }
        else
        {
            _cardHand.AddInactiveAction(action);
        }
        _cardHand.FinishAddingCards();
    }

    /// <summary>
    /// The start position is passed through, where Vector3.zero counts as no start position.
    /// </summary>
    public void AddSpell(ICombatAction action, Vector3 startPosition)
    {
        if (action.CanAfford())
        {
            _cardHand.AddActiveAction(action, startPosition);
        }
        else
        {
            _cardHand.AddInactiveAction(action, startPosition);
        }
        _cardHand.FinishAddingCards();
    }
}
