/*
 * Combat action priorities with default int values, PreBlock 0 through Damage 4.
 */
namespace CombatActionSpace {

	public enum ActionPriority : int {
        PreBlock,
        Block,
        Heal,
        PreDamage,
        Damage
	}
}
