/*
 * Artifact contract: a name, a trait applied to and removed from a combat and map character pair,
 * and a factory for its visual GameObject.
 */
using UnityEngine;

public interface IArtifact
{
	string Name {get;}
	void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter);
	void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter);
	GameObject CreateVisualRepresentation();
}
