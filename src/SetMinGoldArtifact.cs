/*
 * Artifact that sets a gold floor on the influence manager while held and tops gold up to it when
 * applied; for example, a floor of 50 with 20 gold adds 30.
 */
using UnityEngine;

public class SetMinGoldArtifact : Artifact
{
	private int _minGold;
	private InfluenceManager _influenceManager;

	public SetMinGoldArtifact(InfluenceManager im, int minGold, string name, string artName) : base(artName, name)
	{
		_minGold = minGold;
		_influenceManager = im;
	}

	public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
	{
		_influenceManager._minGold = _minGold;

		if (_influenceManager.Gold < _minGold)
		{
			_influenceManager.ModifyGold(_minGold - _influenceManager.Gold);
		}
	}

	public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
	{
		_influenceManager._minGold = 0;
	}
}
