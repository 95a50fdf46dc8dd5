using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The combat board: slides in when the fight opens, lines each side up in a front and a back row,
/// shows the combat state, drops the dead, and slides out again before reporting the fight closed.
/// Fighters are parented to the board while it is open, so they slide with it.
/// </summary>
public class CombatVisuals : MonoBehaviour, ICombatVisuals
{
	public TextMesh _combatStateText;
	/// <summary>
	/// Local row centres in this order: attacker front, attacker back, defender front, defender back.
	/// </summary>
	public Vector3[] _rowPositions = { new Vector3(0, 5, 0), new Vector3(0, -30, 0), new Vector3(0, 45, 0), new Vector3(0, 80, 0) };
	public Vector3 _characterSpacing = new Vector3(40, 0, 0);
	public Vector3 _closedOffset = new Vector3(0, 250, 0);
	public float _slideTime = 0.5f;
	public TweenAlgorithms.TweenType _tweenType = TweenAlgorithms.TweenType.EaseOutQuad;

	private List<CombatCharacterVisuals>[] _rows = { new List<CombatCharacterVisuals>(), new List<CombatCharacterVisuals>(), new List<CombatCharacterVisuals>(), new List<CombatCharacterVisuals>() };
	private Vector3Tweener _positionTweener = new Vector3Tweener();
	private Vector3 _openPosition;
	private CombatVisualsSpace.ClosingFinishedDelegate _closingCallback;

	public void BeginCombat()
	{
		_openPosition = transform.position;
		transform.position = _openPosition + _closedOffset;
		_positionTweener = Tweener.Tween(transform.position, _openPosition, _slideTime, _tweenType);
	}

	public void CloseCombat(CombatVisualsSpace.ClosingFinishedDelegate callback)
	{
		_closingCallback = callback;
		_positionTweener = Tweener.Tween(transform.position, _openPosition + _closedOffset, _slideTime, _tweenType);
	}

	void Update()
	{
		if (!_positionTweener.IsRunning())
		{
			return;
		}

		_positionTweener.Update();
		transform.position = _positionTweener.GetValue();

		if (!_positionTweener.IsRunning() && _closingCallback != null)
		{
			FinishClosing();
		}
	}

	/// <summary>
	/// The fighters outlive the board, so they are taken off it before it is destroyed.
	/// </summary>
	private void FinishClosing()
	{
		foreach (List<CombatCharacterVisuals> row in _rows)
		{
			foreach (CombatCharacterVisuals character in row)
			{
				TakeOffBoard(character);
			}
		}

		_closingCallback();
		Destroy(gameObject);
	}

	public void SetupAsAttacker(CombatCharacterVisuals character, bool inBackRow)
	{
		PlaceInRow(character, RowIndex(true, inBackRow));
	}

	public void SetupAsDefender(CombatCharacterVisuals character, bool inBackRow)
	{
		PlaceInRow(character, RowIndex(false, inBackRow));
	}

	public void SetCombatState(string combatState)
	{
		_combatStateText.text = combatState;
	}

	public void AttackerDied(CombatCharacterVisuals character, bool inBackRow)
	{
		RemoveFromRow(character, RowIndex(true, inBackRow));
	}

	public void DefenderDied(CombatCharacterVisuals character, bool inBackRow)
	{
		RemoveFromRow(character, RowIndex(false, inBackRow));
	}

	private int RowIndex(bool isAttacker, bool inBackRow)
	{
		return (isAttacker ? 0 : 2) + (inBackRow ? 1 : 0);
	}

	/// <summary>
	/// A fighter set up again (a row change, a reinforcement added twice) leaves its old place first.
	/// </summary>
	private void PlaceInRow(CombatCharacterVisuals character, int row)
	{
		foreach (List<CombatCharacterVisuals> characters in _rows)
		{
			characters.Remove(character);
		}
		_rows[row].Add(character);

		character.transform.parent = transform;
		character.gameObject.SetActive(true);
		ArrangeRows();
	}

	private void RemoveFromRow(CombatCharacterVisuals character, int row)
	{
		_rows[row].Remove(character);
		TakeOffBoard(character);
		ArrangeRows();
	}

	private void TakeOffBoard(CombatCharacterVisuals character)
	{
		character.transform.parent = null;
		character.gameObject.SetActive(false);
	}

	/// <summary>
	/// Centres each row on its position, e.g. three fighters sit at -40, 0 and 40 along the spacing.
	/// </summary>
	private void ArrangeRows()
	{
		for (int row = 0; row < _rows.Length; ++row)
		{
			for (int i = 0; i < _rows[row].Count; ++i)
			{
				_rows[row][i].transform.localPosition = _rowPositions[row] + _characterSpacing * (i - (_rows[row].Count - 1) / 2f);
			}
		}
	}
}
