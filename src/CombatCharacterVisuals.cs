using UnityEngine;

/// <summary>
/// A fighter on the combat board: its art, the stats view parented under it, and floating numbers
/// for damage, lost block and healing. The collider and click callback let the player pick it as a
/// target.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(MouseClickCallback))]
public class CombatCharacterVisuals : MonoBehaviour, ICombatCharacterVisuals
{
	public event DiedDelegate DiedEvent = delegate {};

	private CombatCharacterStatsView _statsView;
	private ICombatVisuals _combatVisuals;
	private bool _isAttacker;
	private bool _inBackRow;

	public void Init(string name, CombatCharacterStatsView statsView, int hp, int maxHP, int strength)
	{
		gameObject.name = name;
		_statsView = statsView;
		UpdateHP(hp, maxHP);
		UpdateBlock(0);
		UpdateStrength(strength);
	}

	public void SetupAsAttacker(CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals)
	{
		JoinCombat(true, inBackRow, combatVisuals);
		combatVisuals.SetupAsAttacker(this, inBackRow);
	}

	public void SetupAsDefender(CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals)
	{
		JoinCombat(false, inBackRow, combatVisuals);
		combatVisuals.SetupAsDefender(this, inBackRow);
	}

	private void JoinCombat(bool isAttacker, bool inBackRow, ICombatVisuals combatVisuals)
	{
		_isAttacker = isAttacker;
		_inBackRow = inBackRow;
		_combatVisuals = combatVisuals;
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	public void SetPosition(Vector3 position)
	{
		transform.position = position;
	}

	public void UpdateHP(int hp, int maxHP)
	{
		_statsView._hp.text = hp + "/" + maxHP;
	}

	/// <summary>
	/// Block and strength are left blank at zero.
	/// </summary>
	public void UpdateBlock(int block)
	{
		_statsView._block.text = block > 0 ? block.ToString() : string.Empty;
	}

	public void UpdateStrength(int strength)
	{
		_statsView._strength.text = strength > 0 ? strength.ToString() : string.Empty;
	}

	public void Heal(int health)
	{
		ShowNumber(health, new Color(0.2f, 1f, 0.2f, 1f));
	}

	public void HPDamage(int damage)
	{
		ShowNumber(-damage, new Color(1f, 0.2f, 0.2f, 1f));
	}

	public void BlockDamage(int damage)
	{
		ShowNumber(-damage, new Color(0.4f, 0.6f, 1f, 1f));
	}

	private void ShowNumber(int amount, Color color)
	{
		GameObject numberGo = Instantiate(Resources.Load("Prefabs/DamageNumber"), transform.position + new Vector3(0, 10, -5), Quaternion.identity) as GameObject;
		DamageNumber number = numberGo.GetComponent<DamageNumber>();
		// Set before the number's Start, which takes this colour as the one it fades back to.
		number._text.color = color;
		number.SetAmount(amount);
	}

	/// <summary>
	/// Outside a fight (damage from an event) there is no board to leave.
	/// </summary>
	public void Die()
	{
		DiedEvent();

		if (_combatVisuals == null)
		{
			return;
		}

		if (_isAttacker)
		{
			_combatVisuals.AttackerDied(this, _inBackRow);
		}
		else
		{
			_combatVisuals.DefenderDied(this, _inBackRow);
		}
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}

	public void CombatEnded()
	{
		_combatVisuals = null;
		gameObject.SetActive(false);
	}

	public void CombatTurnEnded()
	{
	}
}
