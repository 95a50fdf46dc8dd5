/*
 * Artifact that grants mana whenever its holder takes damage, subscribing when applied and
 * unsubscribing when removed.
 */
using UnityEngine;

public class SorcererDamageManaEffect : Artifact
{
	private ISorcererManaSystem _manaSystem;
	private int _manaPerDamage = 1;

	public SorcererDamageManaEffect(ISorcererManaSystem manaSystem, int manaPerDamage, string name, string artName) : base(artName, name) {
		_manaSystem = manaSystem;
		_manaPerDamage = manaPerDamage;
	}

	public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter) {
		combatCharacter.DamagedEvent += new CombatCharacter.DamagedDelegate(Damaged);
	}

	public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter) {
		// A new delegate for the same method and instance compares equal, so this removes the
		// handler added in ApplyTrait.
		combatCharacter.DamagedEvent -= new CombatCharacter.DamagedDelegate(Damaged);
	}

	private void Damaged(int damage) {
		// Makes one GenerateMana call per unit: 3 damage at 2 mana per damage makes 6 calls.
		for (int i = 0; i < damage * _manaPerDamage; i++) {
			_manaSystem.GenerateMana(new Vector2(0, 0));
		}
	}
}
