/*
 * Shows scripted story moments at the start of the sorcerer's turns. It tracks combat and world
 * event state through static WorldEventsManager events. On each turn start, if neither is running
 * and the sorcerer's tile has no event spawner, it activates the first moment, in the order added,
 * whose constraints all hold. At most one moment fires per turn, and it is then removed, so it
 * never fires again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoryEventSystem
{
    private List<StoryMoment> _storyEvents = new List<StoryMoment>();
    private bool _inCombat;
    private bool _inEvent;
    private MapCharacter _mapSorcerer;

    public StoryEventSystem(MapCharacter mapSorcerer)
    {
        this._mapSorcerer = mapSorcerer;
        this._mapSorcerer.TurnBeganEvent += new Action(this.TurnBegan);
        WorldEventsManager.combatStartedEvent += (WorldEventsManager.CombatStartedEvent)((attackers, defenders) => this._inCombat = true);
        WorldEventsManager.combatFinishedEvent += (WorldEventsManager.CombatFinishedEvent)((attackers, defenders) => this._inCombat = false);
        WorldEventsManager.EventBeganEvent += (Action)(() => this._inEvent = true);
        WorldEventsManager.EventFinishedEvent += (Action)(() => this._inEvent = false);
    }

    public void AddStoryEvent(StoryMoment se)
    {
        this._storyEvents.Add(se);
    }

    private void TurnBegan()
    {
        if (!this.CanShowStoryEvent())
            return;
        this.AttemptToShowStoryEvent();
    }

    private void AttemptToShowStoryEvent()
    {
        StoryMoment storyMoment = this._storyEvents.Find((Predicate<StoryMoment>)(storyEvent => storyEvent.AreConstraintsMet()));
        // When no moment qualifies, Find returns null and nothing is activated.
        if (storyMoment != null)
            storyMoment.Activate();
        this._storyEvents.Remove(storyMoment);
    }

    private bool CanShowStoryEvent()
    {
        return !this._inCombat && !this._inEvent && !this._mapSorcerer.DoesLocationHaveEventSpawner();
    }
}
