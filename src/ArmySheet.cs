using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sliding sheet that lists the army (the formation without the sorcerer), one line per character
/// with its hit points and strength, stacked down from _startTransform.
/// </summary>
public class ArmySheet : MonoBehaviour
{
	public Transform _startTransform;
	public GameObject _background;
	public TextMesh _entryPrefab;
	public float _yOffset = -20;

	public float _hiddenX = 260;
	public float _visibleX = 130;
	public float _tweenInTime = 0.2f;

	private CombatCharacter _sorcerer;
	private List<CombatCharacter> _army = new List<CombatCharacter>();
	private Dictionary<CombatCharacter, TextMesh> _characterToEntry = new Dictionary<CombatCharacter, TextMesh>();
	private Vector3Tweener _positionTweener;

	void Start()
	{
		transform.position = GetHiddenPosition();
		Hide();
	}

	public void Init(CombatFormation formation, CombatCharacter sorcerer)
	{
		_sorcerer = sorcerer;
		foreach(CombatCharacter character in formation.Characters)
		{
			CharacterAdded(character);
		}
		formation.CharacterAddedToFormationEvent += CharacterAdded;
		formation.CharacterRemovedFromFormationEvent += CharacterRemoved;
	}

	private void CharacterAdded(CombatCharacter character)
	{
		if(character == _sorcerer)
			return;

		TextMesh entry = Instantiate(_entryPrefab) as TextMesh;
		entry.transform.parent = transform;
		_characterToEntry[character] = entry;
		_army.Add(character);
		ReorderEntries();
		// Summons join as reinforcements, which the formation's killed event does not cover.
		character.DiedEvent += () => CharacterRemoved(character);
	}

	private void CharacterRemoved(CombatCharacter character)
	{
		if(!_characterToEntry.ContainsKey(character))
			return;

		Destroy(_characterToEntry[character].gameObject);
		_characterToEntry.Remove(character);
		_army.Remove(character);
		ReorderEntries();
	}

	private void ReorderEntries()
	{
		for(int i = 0; i < _army.Count; i++)
		{
			_characterToEntry[_army[i]].transform.position = _startTransform.position + i * new Vector3(0, _yOffset, 0);
		}
	}

	public float GetWidth()
	{
		return _background.transform.localScale.x;
	}

	private Vector3 GetHiddenPosition()
	{
		return new Vector3(_hiddenX, transform.position.y, transform.position.z);
	}

	private Vector3 GetVisiblePosition()
	{
		return new Vector3(_visibleX, transform.position.y, transform.position.z);
	}

	public void Hide()
	{
		_positionTweener = Tweener.Tween(transform.position, GetHiddenPosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
	}

	public void Show()
	{
		_positionTweener = Tweener.Tween(transform.position, GetVisiblePosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
	}

	/// <summary>
	/// Hit points and strength change during fights and events, so the lines are rewritten every
	/// frame.
	/// </summary>
	void Update()
	{
		_positionTweener.Update();
		transform.position = _positionTweener.GetValue();

		foreach(CombatCharacter character in _army)
		{
			_characterToEntry[character].text = character.Name + "  HP " + character.HP + "/" + character.MaxHP + "  Str " + character.Strength;
		}
	}
}
