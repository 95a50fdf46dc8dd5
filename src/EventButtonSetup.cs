/*
 * Fills a choice button's text from ActionData and, when the button is hit, grants its rewards in
 * order. Each reward gets GiveNextReward as its completion callback, so the next one starts only
 * after the previous one calls back. RewardsFinishedEvent fires after the last reward. Every frame
 * the button is enabled only while all rewards can be afforded.
 */
using System.Collections.Generic;
using UnityEngine;

// This is the visuals for the button.  When the button is pressed, it gives out the rewards.
public class EventButtonSetup : MonoBehaviour
{
    public delegate void RewardsFinishedDelegate();
    public event RewardsFinishedDelegate RewardsFinishedEvent;
    public TextMesh _gameDescription;
    public TextMesh _storyDescription;

    private List<IReward> _actionRewards;
    private int _rewardIndex;
    private EventButton _button;

    public void SetupAction(ActionData data, LocationStatus locationStatus = null)
    {
        _gameDescription.text = data._gameDescription;
        _storyDescription.text = data._storyDescription;
        _actionRewards = data.CreateRewards(locationStatus);
        _button = GetComponent<EventButton>();
        _button.ButtonHitEvent += GiveRewards;
    }

    private void GiveRewards()
    {
        _rewardIndex = 0;
        GiveNextReward();
    }

    private void GiveNextReward()
    {
        // With an empty reward list, the finish event fires straight away.
        if (_rewardIndex >= _actionRewards.Count)
        {
            RewardsFinishedEvent();
        }
        else
        {
            GiveReward();
        }
    }

    private void GiveReward()
    {
        IReward reward = _actionRewards[_rewardIndex];
        // The index is advanced before Reward runs, so a reward that calls back at once still
        // moves on to the next index.
        ++_rewardIndex;
        reward.Reward(GiveNextReward);
    }

    private bool CanAfford()
    {
        foreach (IReward budget in _actionRewards)
        {
            if (!budget.CanAfford())
            {
                return false;
            }
        }
        return true;
    }

    private void Update()
    {
        if (CanAfford())
        {
            _button.Enable();
        }
        else
        {
            _button.Disable();
        }
    }
}
