/*
 * Keeps a hand of spell cards, one card per action, reused when the action comes back, laid out in
 * name order with overlap. The whole hand slides between active, inactive, hidden and offscreen
 * heights. Laid-out cards that listen to the mouse live in _activeSpellCards, and cards moved into
 * the ComboCards child live in _inactiveSpellCards. Callers add actions with AddActiveAction or
 * AddInactiveAction, then call FinishAddingCards to lay them out. Clicking a usable card either
 * moves it into the combo or, when combos are off, blinks it, and raises ActionPickedEvent;
 * ReturnCard, ReleaseCardFromCombo and ClearComboCards put cards back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameAction;

public class CardHand : MonoBehaviour
{
    public GameObject _spellCardPrefab;

    public delegate void ActionPickedDelegate(IAction action);

    private List<SpellCard> _activeSpellCards = new List<SpellCard>();
    private bool _hidden;
    private bool _offscreen;

    private ComboCards _comboCards;

    /// <summary>
    /// Holds the action for the one-argument FindLast predicate GetSpellCardForAction(SpellCard).
    /// </summary>
    private IAction _actionSearchedFor;
    public float _minOverlap = 0.1f;
    public float _inactiveYValue = 50f;
    public float _activeYValue = 30f;
    public float _hiddenYValue = -200;
    public float _offscreenYValue = -250;

    private bool _active;

    /// <summary>
    /// Starts with an empty handler so raising it needs no subscriber; ActionPickedEvent has none
    /// and needs a subscriber before any card is picked.
    /// </summary>
    public event Action<IAction> ActionReturnedEvent = (a) => { };
    public event ActionPickedDelegate ActionPickedEvent;

    private List<SpellCard> _inactiveSpellCards = new List<SpellCard>();
    private Vector3Tweener _positionTweener = new Vector3Tweener();

    private bool _canPick;
    private bool _forceInactive;
    private bool _canComboCards = true;

    public float _maxWidth = 100;

    void Start()
    {
        _comboCards = GetComponentInChildren<ComboCards>();
        _comboCards.Init(this);
    }

    public void TurnOffComboCards()
    {
        _canComboCards = false;
    }

    public void AddActiveAction(IAction action)
    {
        AddActiveAction(action, Vector3.zero);
    }

    public void AddActiveAction(IAction action, Vector3 startPosition)
    {
        // Adding any active action turns picking back on after a combo pick turned it off.
        _canPick = true;

        SpellCard card = GetSpellCardForAction(action, startPosition);
        card.SetActive();
        FinishSpellCardSetup(card);
    }

    private SpellCard GetSpellCardForAction(IAction action, Vector3 startPosition)
    {
        _actionSearchedFor = action;
        // Looks in the combo cards first, then the hand, taking the last match; a new card is made
        // only when neither has one.
        SpellCard card = _inactiveSpellCards.FindLast( GetSpellCardForAction);
        if (card == null)
        {
            card = _activeSpellCards.FindLast(GetSpellCardForAction);
        }
        if (card == null)
        {
            // Vector3.zero means no start position, so a real start at the origin is treated the
            // same as none.
            if (startPosition != Vector3.zero)
            {
                card = CreateSpellCard(action, startPosition);
            }
            else
            {
                card = CreateSpellCard(action);
            }
        }

        return card;
    }

    public void AddInactiveAction(IAction action)
    {
        AddInactiveAction(action, Vector3.zero);
    }

    public void AddInactiveAction(IAction action, Vector3 startPosition)
    {
        SpellCard card = GetSpellCardForAction(action, startPosition);
        card.SetInactive();
        FinishSpellCardSetup(card);
    }

    private void FinishSpellCardSetup(SpellCard card)
    {
        // A card the combo is holding stays in the combo instead of going back into the hand.
        if (_canComboCards && _comboCards != null && _comboCards.HoldsCard(card))
        {
            return;
        }
        PrepareSpellCardForPlay(card);
    }

    /// <summary>
    /// Matches by reference to the card's current action.
    /// </summary>
    public bool GetSpellCardForAction(SpellCard spellCard)
    {
        return _actionSearchedFor == spellCard.ActiveAction;
    }

    private SpellCard CreateSpellCard(IAction action, Vector3 startPosition)
    {
        SpellCard card = CreateSpellCard(action);
        card.SetStartPosition(startPosition);

        return card;
    }

    private SpellCard CreateSpellCard(IAction action)
    {
        GameObject spellCardGO = Instantiate(Resources.Load("UI/SpellCard"), transform.position, Quaternion.identity) as GameObject;
        spellCardGO.transform.parent = transform;

        SpellCard spellCard = spellCardGO.GetComponent<SpellCard>();
        DescriptionDetails desc = DescriptionManager.GetDescription(action.Name);
        spellCard.SetupSpellCard(desc._title, desc.UpdatedDescription, action);

        // The description object is only needed for its title and text, so it is destroyed once
        // they are copied to the card.
        Destroy(desc.gameObject);

        return spellCard;
    }

    private void PrepareSpellCardForPlay(SpellCard spellCard)
    {
        // Guard so that a card already in the hand does not subscribe its mouse events a second
        // time.
        if (_activeSpellCards.Contains(spellCard))
        {
            return;
        }

        _inactiveSpellCards.Remove(spellCard);

        spellCard.MouseOverEvent += CardMouseOver;
        spellCard.MouseDownEvent += CardMouseDown;
        spellCard.MouseExitEvent += CardMouseExit;

        _activeSpellCards.Add(spellCard);
    }

    private void ArrangeCards()
    {
        if (_activeSpellCards.Count == 0)
        {
            return;
        }

        float cardWidth = _activeSpellCards[0].transform.localScale.x;
        float minOverlap = cardWidth * _minOverlap;
        // Overlap needed to keep the hand within _maxWidth; for example, with card width 20 and
        // _minOverlap 0.1 the minimum is 2, 5 cards give 20 - 100/5 = 0 so 2 is used, and 10 cards
        // give 10.
        float maxOverlap = cardWidth - _maxWidth / (float)_activeSpellCards.Count;
        float cardOffset = Mathf.Max(minOverlap, maxOverlap);

        int halfCardCount = _activeSpellCards.Count / 2;
        bool isCardCountEven = _activeSpellCards.Count % 2 == 0;

        // Sorting comes before positioning, so list index equals place in the fan.
        AlphabetizeCards();

        for (int i = 0; i < _activeSpellCards.Count; ++i)
        {
            ArrangeCard(cardWidth, cardOffset, halfCardCount, isCardCountEven, i);
        }

        // Sets the depth around the last card, which is the first hover focus after a layout.
        UpdateZPositions(_activeSpellCards[_activeSpellCards.Count - 1]);
    }

    private void ArrangeCard(float cardWidth, float cardOffset, int halfCardCount, bool isCardCountEven, int cardIndex)
    {
        SpellCard card = _activeSpellCards[cardIndex];

        // Each step is cardWidth minus cardOffset; 3 cards give steps -1, 0 and 1 around the
        // centre, and 4 cards give -2 to 1, shifted half a step below so they sit symmetric.
        int cardX = cardIndex - halfCardCount;
        float newXPos = transform.position.x;

        newXPos += cardX * cardWidth;
        newXPos += cardOffset * -cardX;

        if (isCardCountEven)
        {
            newXPos += (cardWidth - cardOffset) / 2;
        }

        card.MoveToLocalPosition(new Vector3(newXPos, 0, 0.1f * cardIndex));
    }

    private void AlphabetizeCards()
    {
        _activeSpellCards.Sort(delegate(SpellCard card1, SpellCard card2)
        {
            // string.CompareTo compares by the current culture.
            return card1.ActiveAction.Name.CompareTo(card2.ActiveAction.Name);
        });
    }

    public void FinishAddingCards()
    {
        ArrangeCards();
    }

    private void CardMouseOver(SpellCard card)
    {
        if (_offscreen)
        {
            return;
        }

        // When forced inactive, the hand stays down on hover, but depth still follows the hovered
        // card.
        if(!_forceInactive)
            MoveToActivePosition();

        UpdateZPositions(card);
    }

    private void UpdateZPositions(SpellCard card)
    {
        // Depth grows by 0.1 per index away from the hovered card; for hovered index 2 of 5 the
        // offsets are 0.2, 0.1, 0, 0.1 and 0.2.
        int activeIndex = GetCardIndex(card);

        for (int i = 0; i < _activeSpellCards.Count; ++i)
        {
            SetZPositionForCard(i, activeIndex);
        }
    }

    private int GetCardIndex(SpellCard card)
    {
        for (int i = 0; i < _activeSpellCards.Count; ++i)
        {
            if (_activeSpellCards[i] == card)
            {
                return i;
            }
        }
        return -1;

    }

    private void SetZPositionForCard(int currentIndexChecking, int activeIndex)
    {
        int cardDifference = Mathf.Abs(currentIndexChecking - activeIndex);
        SpellCard currentCard = _activeSpellCards[currentIndexChecking];
        currentCard.SetZPosition(transform.position.z + 0.1f * cardDifference);
    }

    /// <summary>
    /// Returns to the resting height the flags choose, and offscreen wins over hidden.
    /// </summary>
    private void CardMouseExit()
    {
        if (_offscreen)
        {
            MoveToOffscreenPosition();
        }
        else if (_hidden)
        {
            MoveToHiddenPosition();
        }
        else
        {
            MoveToInactivePosition();
        }
    }

    private void CardMouseDown(IAction activeAction, SpellCard spellCard)
    {
        // Ignores clicks while picking is paused, on unusable cards and on cards already in the
        // combo.
        if (!_canPick || !spellCard.IsActive || _comboCards.HoldsCard(spellCard))
        {
            return;
        }

        if (_canComboCards)
        {
            // Only one pick per round; the next AddActiveAction turns picking back on.
            _canPick = false;
            _activeSpellCards.Remove(spellCard);
            _inactiveSpellCards.Add(spellCard);
            _comboCards.AddCard(spellCard);
            SFXAudioManager.Instance.PlayClick();
            ArrangeCards();
        }
        else
        {
            SFXAudioManager.Instance.PlayClick();
            spellCard.Blink();
        }

        // Raised in both branches, so listeners hear about every accepted click.
        ActionPickedEvent(activeAction);
    }

    public void ReturnCard(IAction activeAction, SpellCard spellCard)
    {
        _activeSpellCards.Add(spellCard);
        _inactiveSpellCards.Remove(spellCard);
        SFXAudioManager.Instance.PlayClick();
        (activeAction as ICombatAction).Unpurchase();

        ActionReturnedEvent(activeAction);

        ArrangeCards();
    }

    public void ReleaseCardFromCombo(SpellCard card)
    {
        _activeSpellCards.Add(card);
        _inactiveSpellCards.Remove(card);
        ArrangeCards();
    }

    void Update()
    {
        foreach (SpellCard card in _activeSpellCards)
        {
            // Cards get the hand's position from before this frame's tween step.
            card.BasePosition = transform.position;
        }

        _positionTweener.Update();
        transform.position = _positionTweener.GetValue();
    }

    public Vector3 GetActivePosition()
    {
        return new Vector3(0, _activeYValue, transform.position.z);
    }
    
    private void MoveToActivePosition()
    {
        // Starts the tween only on the first hover, so moving from card to card does not restart
        // it.
        if(!_active)
            _positionTweener = Tweener.Tween(transform.position, GetActivePosition(), 0.3f, TweenAlgorithms.TweenType.EaseOutQuad);

        _active = true;
    }

    private void MoveToInactivePosition()
    {
        _positionTweener = Tweener.Tween(transform.position, new Vector3(0, _inactiveYValue, transform.position.z), 0.3f, TweenAlgorithms.TweenType.EaseOutQuad);
        _active = false;
    }

    private void MoveToHiddenPosition()
    {
        _positionTweener = Tweener.Tween(transform.position, new Vector3(0, _hiddenYValue, transform.position.z), 0.3f, TweenAlgorithms.TweenType.EaseOutQuad);
        _active = false;
    }

    private void MoveToOffscreenPosition()
    {
        _positionTweener = Tweener.Tween(transform.position, new Vector3(0, _offscreenYValue, transform.position.z), 0.3f, TweenAlgorithms.TweenType.EaseOutQuad);
        _active = false;
    }

    public void Hide()
    {
        _hidden = true;
        // Hide and ShowHand both clear the offscreen flag; MoveOffscreen leaves _hidden as it is.
        _offscreen = false;
        MoveToHiddenPosition();
    }

    public void ShowHand()
    {
        _hidden = false;
        _offscreen = false;
        MoveToInactivePosition();
    }

    public void MoveOffscreen()
    {
        _offscreen = true;
        MoveToOffscreenPosition();
    }

    public void ClearComboCards()
    {
        // With combos off no card was ever moved to the combo, so there is nothing to return.
        if(!_canComboCards)
        {
            return;
        }

        _comboCards.RemoveCards();

        // Every card set aside in the inactive list goes back into the hand.
        foreach(SpellCard card in _inactiveSpellCards)
        {
            _activeSpellCards.Add(card);
        }
        _inactiveSpellCards.Clear();
        ArrangeCards();
    }

    public void DeactivateCards()
    {
        foreach(SpellCard card in _activeSpellCards)
        {
            // Acts only on cards in the hand, and neither list changes.
            card.FakeInactive();
        }
    }

    public void ReactivateAvailableCards()
    {
        foreach(SpellCard card in _activeSpellCards)
        {
            card.ActivateFackInactive();
        }
    }

    public void ForceInactive()
    {
        _forceInactive = true;
        // Lowers the hand at once; StopForcingInactive only clears the flag and does not move it.
        MoveToInactivePosition();
    }

    public void StopForcingInactive()
    {
        _forceInactive = false;
    }

    public bool IsForcedInactive
    {
        get { return _forceInactive; }
    }

    public void PickingBegan()
    {
        _comboCards.Show();
    }
}
