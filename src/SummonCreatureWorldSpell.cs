/*
 * Adds a newly built combat character of the named kind to a formation. Casting is allowed only
 * while the formation is below its maximum size and the cost is affordable; the size check comes
 * first, so a full formation never reaches the purchaser.
 */
using UnityEngine;

public class SummonCreatureWorldSpell : WorldSpell {
	private string _characterName;
	private CombatFormation _formationToAddTo;

	public SummonCreatureWorldSpell(string name, string characterName, CombatFormation formationToAddTo, IActionPurchaser actionPurchaser, PlayerCharacter pc) : base(name, actionPurchaser) {
		_characterName = characterName;
		_formationToAddTo = formationToAddTo;
	}

	public override bool CanCastSpell(){
		return _formationToAddTo.Characters.Count < _formationToAddTo.MaxArmySize && base.CanCastSpell();
	}
	
	public override void CastSpell(){
		base.CastSpell ();
		_formationToAddTo.AddCharacter (CombatFactory.CreateCombatCharacter (_characterName));
		SFXAudioManager.Instance.Play("Summon");
	}
}
