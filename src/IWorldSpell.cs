/*
 * Action that can also report whether it can be cast and cast itself.
 */
using UnityEngine;
using GameAction;

public interface IWorldSpell : IAction {

    bool CanCastSpell();
    void CastSpell();
}
