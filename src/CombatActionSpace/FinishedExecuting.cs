/*
 * Parameterless, void callback signature named for finishing execution.
 */
namespace CombatActionSpace {
    public delegate void FinishedExecuting();
}
