/*
 * World spell that pays its cost, heals one fixed combat character by a set amount, plays the heal
 * sound and starts its animation at the player character's map position; the animation's
 * completion callback does nothing.
 */
using UnityEngine;

public class HealCombatCharacter : WorldSpell {
	private CombatCharacter _cc;
	private int _healAmount;
	private IWorldSpellAnimation _animation;
	private PlayerCharacter _pc;

	public HealCombatCharacter (string name, IActionPurchaser actionPurchaser, int healAmount, CombatCharacter combatCharacter, IWorldSpellAnimation animation, PlayerCharacter pc) : base(name, actionPurchaser){
		_cc = combatCharacter;
		_healAmount = healAmount;
		_pc = pc;
		_animation = animation;
	}
	
	public override void CastSpell(){
		base.CastSpell ();
		_cc.Heal (_healAmount);
		SFXAudioManager.Instance.Play("Heal");
		_animation.BeginAnimation (_pc.GraphPosition, delegate() {});
	}
}
