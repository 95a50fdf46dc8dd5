using UnityEngine;

/// <summary>
/// The tables of Prefabs/RandomEncounterGeneratorData: the cost budget of each difficulty and the
/// price and affiliations of each enemy.
/// </summary>
public class RandomEncounterGeneratorData : MonoBehaviour
{
	public RandomEncounterGenerator.EncounterDifficultyDetails[] _encounterDifficultyDetails;
	public RandomEncounterGenerator.EnemyDetails[] _enemyDetails;
}
