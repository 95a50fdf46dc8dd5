/*
 * Contract for a named action that is made usable for a character with its world and combat spell
 * pickers, and that raises events when executed and when finished.
 */
using UnityEngine;

namespace GameAction {
    public delegate void ActionExecutedDelegate();

    public interface IAction {
        event ActionExecutedDelegate ActionExecutedEvent;
        event System.Action ActionFinishedExecutingEvent;

        string Name { get; }
        void MakeActionUseable(CombatCharacter character, IWorldSpellPicker wSpellPicker, ICombatSpellPicker cSpellPicker);

        /// <summary>
        /// Same as the other overload, but also takes a Vector3 start position.
        /// </summary>
        void MakeActionUseable(CombatCharacter character, IWorldSpellPicker wSpellPicker, ICombatSpellPicker cSpellPicker, Vector3 startPosition);
        /// <summary>
        /// Takes a description string and returns a string.
        /// </summary>
        string UpdateDescription(string description);
    }
}
