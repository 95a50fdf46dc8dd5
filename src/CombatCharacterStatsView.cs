using UnityEngine;

/// <summary>
/// The numbers shown under a fighter; CombatCharacterVisuals writes them.
/// </summary>
public class CombatCharacterStatsView : MonoBehaviour
{
	public TextMesh _hp;
	public TextMesh _block;
	public TextMesh _strength;
}
