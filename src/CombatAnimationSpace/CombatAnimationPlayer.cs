/*
 * Parameterless, void callback signature named for a finished combat animation.
 */
namespace CombatAnimationSpace {

    public delegate void CombatAnimationFinished();
}
