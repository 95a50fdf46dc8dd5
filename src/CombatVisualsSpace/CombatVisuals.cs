/*
 * Parameterless, void callback signature named for a finished closing step.
 */
namespace CombatVisualsSpace {

    public delegate void ClosingFinishedDelegate();
}
