/*
 * Each cast pays the cost and raises the damage of the sorcerer's Magic Dart by one for good; the
 * action is looked up once, at construction.
 */
using UnityEngine;

public class InnerFireWorldSpell : WorldSpell {
	private DamageTargetsAction _magicDart;

	public InnerFireWorldSpell(CombatCharacter sorcerer, IActionPurchaser actionPurchaser) : base("Inner Fire", actionPurchaser) {
		_magicDart = sorcerer.GetActionByName ("Magic Dart") as DamageTargetsAction;
	}

	public override void CastSpell(){
		base.CastSpell ();
		_magicDart.Damage ++;
	}
}
