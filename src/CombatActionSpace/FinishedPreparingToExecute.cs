/*
 * Parameterless, void callback signature named for finishing preparation to execute.
 */
namespace CombatActionSpace {

    public delegate void FinishedPreparingToExecute();
}
