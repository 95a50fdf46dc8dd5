/*
 * A static hub of combat and event-phase notifications: any code can subscribe to the events, and
 * each Call method raises the matching one. Because the events are static, handlers stay attached
 * until removed with -= and keep their targets reachable.
 */
using System;
using UnityEngine;

public class WorldEventsManager
{
	/// <summary>
	/// Each event starts with an empty handler, so the Call methods can raise it without a null
	/// check even when nothing has subscribed.
	/// </summary>
	public static event CombatStartedEvent combatStartedEvent = (CombatFormation a, CombatFormation b)=>{};
	public static event CombatFinishedEvent combatFinishedEvent = (CombatFormation a, CombatFormation b)=>{};
	public static event Action EventBeganEvent = ()=>{};
	public static event Action EventFinishedEvent = ()=>{};
	public static event Action DefendersAttackingEvent = ()=>{};
	public static event Action DefendersFinishedAttackingEvent = ()=>{};
	public static event Action AlliesBeginAttackingEvent = ()=>{};
	public static event Action AlliesFinishedAttackingEvent = ()=>{};
	public static event Action AlliesBeginFirstStrikeEvent = ()=>{};
	public static event Action AlliesFinishedFirstStrikeEvent = ()=>{};
	
	public static void CallCombatStartedEvent(CombatFormation attackers, CombatFormation defenders)
	{
		// Handlers receive the attackers first and the defenders second, matching the parameter
		// order of the delegate types below.
		combatStartedEvent (attackers, defenders);
	}

	public static void CallCombatFinishedEvent(CombatFormation attackers, CombatFormation defenders)
	{
		combatFinishedEvent (attackers, defenders);
	}
	public static void CallEventBeganEvent()
	{
		EventBeganEvent ();
	}
	
	public static void CallEventFinishedEvent()
	{
		EventFinishedEvent ();
	}

	public static void CallDefendersAttackingEvent()
	{
		DefendersAttackingEvent ();
	}
	
	public static void CallDefendersFinishedAttackingEvent()
	{
		DefendersFinishedAttackingEvent ();
	}

	public static void CallAlliesBeginAttackingEvent()
	{
		AlliesBeginAttackingEvent ();
	}

	public static void CallAlliesFinishedAttackingEvent()
	{
		AlliesFinishedAttackingEvent ();
	}

	public static void CallAlliesBeginFirstStrikeEvent()
	{
		AlliesBeginFirstStrikeEvent ();
	}

	public static void CallAlliesFinishedFirstStrikeEvent()
	{
		AlliesFinishedFirstStrikeEvent ();
	}

	public delegate void CombatStartedEvent(CombatFormation attackers, CombatFormation defenders);
	public delegate void CombatFinishedEvent(CombatFormation attackers, CombatFormation defenders);
}
