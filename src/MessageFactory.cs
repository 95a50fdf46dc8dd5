/*
 * Spawns a copy of the reinforcement message prefab loaded from Resources.
 */
using System;
using UnityEngine;

public class MessageFactory
{
    public static void CreateReinforcementMessage()
    {
        UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ReinforcementMessage") as GameObject);
    }

}
