/*
 * Signature for a callback that receives one ICombatAction.
 */
namespace ActionPickerSpace {

    public delegate void CombatActionPicked(ICombatAction combatAction);
}
