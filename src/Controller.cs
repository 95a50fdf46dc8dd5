/*
 * Subclass of TurnBasedObject whose constructor only passes the turn manager and turn type to the
 * base constructor.
 */
using UnityEngine;

public class Controller: TurnBasedObject
{
    public Controller(TurnManager tm, TurnType turnType) : base(tm, turnType)
    {

    }
}
