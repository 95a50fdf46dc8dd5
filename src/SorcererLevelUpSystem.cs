/*
 * Gathers candidate spells and artifacts for a sorcerer's level-ups and hands them to pickers.
 * Spells go to a SpellList, which holds the active and available spells; a spell level-up only
 * grants spell points to that list. An artifact level-up runs as a chain. GetNewArtifacts stores a
 * pick count and a callback, then offers a random set of at most three from the remaining pool.
 * Each pick applies the artifact's trait and raises ArtifactPickedEvent, then either offers
 * another set or invokes the callback once the count runs out. RemoveRandomArtifact later reverses
 * the trait of one picked artifact.
 */
using UnityEngine;
using System.Collections.Generic;

public class SorcererLevelUpSystem
{
	/// <summary>
	/// Per-element pools filled by the Prepare...ForLevelup methods; GetLevelupActions draws one
	/// random entry from each pool that is not empty.
	/// </summary>
	private List<GameAction.IAction> _fireSpells = new List<GameAction.IAction>();
	private List<GameAction.IAction> _waterSpells = new List<GameAction.IAction>();
	private List<GameAction.IAction> _earthSpells = new List<GameAction.IAction>();
	
	private CombatCharacter _combatCharacter;
	private IWorldSpellPicker _worldSpellPicker;
	private ICombatSpellPicker _combatSpellPicker;
	private SoulEater _soulEater;
	private SorcererManaSystem _manaSystem;
	private IRandomAdapter _random;
	
	/// <summary>
	/// Artifacts that can still be offered; AddArtifact and CheatAddArtifact take picked ones out,
	/// and RemoveArtifact does not put them back.
	/// </summary>
	private List<IArtifact> _artifacts = new List<IArtifact>();
	private MapCharacter _mapCharacter;
	/// <summary>
	/// Artifacts chosen through the picker whose traits are applied; RemoveRandomArtifact draws
	/// from this list only.
	/// </summary>
	private List<IArtifact> _pickedArtifacts = new List<IArtifact>();
	
	private IArtifactPicker _artifactPicker;
	
	private ArtifactFinishedPickingDelegate _artifactFinishedPickingCallback;
	/// <summary>
	/// Picks left in the current GetNewArtifacts chain; AddArtifact decrements it once per pick.
	/// </summary>
	private int _currentTraitsBeingPicked;
	
	private SorcererUIManager _uiManager;
	
	private SpellList _spellList;
	
	public delegate void ArtifactFinishedPickingDelegate();
	
	public SpellList UISpellList { get { return _spellList; } }
	
	public event ArtifactPickedDelegate ArtifactPickedEvent = delegate(IArtifact a) {};
	public event System.Action<IArtifact> ArtifactRemovedEvent = delegate(IArtifact a) {};
	
	public delegate void ArtifactPickedDelegate(IArtifact artifact);
	public delegate void SpellsPickedDelegate();
	
	
	/// <summary>
	/// The combat spell picker is built from the card hand, and the SpellList shares both spell
	/// pickers and the combat character with this class.
	/// </summary>
	public SorcererLevelUpSystem(CombatCharacter combatCharacter, IWorldSpellPicker spellPicker, SoulEater soulEater, SorcererManaSystem manaSystem, IRandomAdapter random, MapCharacter sorcererMapCharacter, CardHand cardHand, SorcererUIManager uiManager)
	{
		_combatCharacter = combatCharacter;
		_worldSpellPicker = spellPicker;
		_soulEater = soulEater;
		_manaSystem = manaSystem;
		_random = random;
		_mapCharacter = sorcererMapCharacter;
		_combatSpellPicker = new CombatSpellPicker(cardHand);
		_artifactPicker = UIFactory.CreateArtifactPicker();
		_uiManager = uiManager;
		_spellList = new SpellList(_worldSpellPicker, _combatSpellPicker, _combatCharacter, UIFactory.CreateSpellListVisuals());
	}
	
	public void AddActiveFireSpell(GameAction.IAction action)
	{
		_spellList.AddActiveFireSpell(action);
	}
	
	public void AddActiveWaterSpell(GameAction.IAction action)
	{
		_spellList.AddActiveWaterSpell(action);	
	}
	
	public void AddActiveEarthSpell(GameAction.IAction action)
	{
		_spellList.AddActiveEarthSpell(action);
	}
	
	/// <summary>
	/// Each prepared spell goes into the local pool and is also registered as available in the
	/// SpellList.
	/// </summary>
	public void PrepareFireSpellForLevelup (GameAction.IAction action)
	{
		_fireSpells.Add(action);
		_spellList.AddAvailableFireSpell(action);
	}
	
	public void PrepareWaterSpellForLevelup (GameAction.IAction action)
	{
		_waterSpells.Add(action);
		_spellList.AddAvailableWaterSpell(action);
	}
	
	public void PrepareEarthSpellForLevelup (GameAction.IAction action)
	{
		_earthSpells.Add(action);
		_spellList.AddAvailableEarthSpell(action);
	}
	
	public void FinishAddingSpells()
	{
		_spellList.FinishSettingUpSpells();
	}
	
	public void PrepareArtifactForLevelup(IArtifact artifact)
	{
		_artifacts.Add(artifact);
	}
	
	private void LevelUp()
	{
		_soulEater.IncreaseConsumptionRate();
		_manaSystem.IncreaseGenerationRate();	
	}
	
	/// <summary>
	/// Grants numSpells points to the SpellList and shows the tab; spellsCallback is never invoked
	/// here.
	/// </summary>
	public void GetNewSpells(int numSpells, SpellsPickedDelegate spellsCallback)
	{
		_spellList.AddSpellPoints(numSpells); //spells callback not needed
		_uiManager.ScootInArtifactSpellsTab();
	}
	
	/// <summary>
	/// With numArtifacts 0 or less, one set is still offered: the first pick takes the count to -1,
	/// and since that is not above 0 the callback fires.
	/// </summary>
	public void GetNewArtifacts (int numArtifacts, ArtifactFinishedPickingDelegate traitsCallback)
	{
		_artifactFinishedPickingCallback = traitsCallback;
		_currentTraitsBeingPicked = numArtifacts;
		_uiManager.ScootInArtifactSpellsTab();

		// The picker reports the choice through AddArtifact, which continues the chain.
		_artifactPicker.PickArtifact(GetNewArtifactSet(), AddArtifact);
	}
	
	private List<GameAction.IAction> GetLevelupActions()
	{
		List<GameAction.IAction> newActions = new List<GameAction.IAction>();
		AttemptToAddRandomSpellToList(_fireSpells, newActions);
		AttemptToAddRandomSpellToList(_waterSpells, newActions);
		AttemptToAddRandomSpellToList(_earthSpells, newActions);
		return newActions;
	}
	
	/// <summary>
	/// An empty pool adds nothing, so the result holds between zero and three actions.
	/// </summary>
	private void AttemptToAddRandomSpellToList(List<GameAction.IAction> spells, List<GameAction.IAction> toList)
	{
		if (spells.Count > 0)
			toList.Add(spells[_random.Range(0, spells.Count)]);	
	}
	
	/// <summary>
	/// Works on a copy, so the pool is untouched: with five artifacts two random ones are dropped
	/// and three are offered, a pool of three or fewer is offered whole, and an empty pool gives an
	/// empty set.
	/// </summary>
	private List<IArtifact> GetNewArtifactSet()
	{
		List<IArtifact> newSet = new List<IArtifact>(_artifacts);
		while (newSet.Count > 3)
		{
			newSet.RemoveAt(_random.Range(0, newSet.Count));
		}
		
		return newSet;
	}
	
	/// <summary>
	/// Applies an artifact outside the picker chain: it leaves the pool and raises the event, but
	/// it is not recorded in _pickedArtifacts, so RemoveRandomArtifact can never remove it.
	/// </summary>
	public void CheatAddArtifact(IArtifact artifact)
	{
		_artifacts.Remove(artifact);
		artifact.ApplyTrait(_combatCharacter, _mapCharacter);
		ArtifactPickedEvent(artifact);
	}
	
	/// <summary>
	/// The pool removal comes first, so any next set in the same chain cannot offer this artifact
	/// again.
	/// </summary>
	private void AddArtifact (IArtifact artifact)
	{
		_artifacts.Remove(artifact);
		_pickedArtifacts.Add(artifact);
		artifact.ApplyTrait(_combatCharacter, _mapCharacter);
		ArtifactPickedEvent(artifact);
		
		_uiManager.TempShowArtifacts();
		
		//Set up the next artifact picker
		_currentTraitsBeingPicked--;
		if (_currentTraitsBeingPicked > 0)
		{
			_artifactPicker.PickArtifact(GetNewArtifactSet(), AddArtifact);
		}
		else
		{
			_artifactFinishedPickingCallback();
		}
	}
	
	/// <summary>
	/// Expects at least one picked artifact; the index comes from UnityEngine.Random, not the
	/// injected _random.
	/// </summary>
	public void RemoveRandomArtifact()
	{
		RemoveArtifact(_pickedArtifacts[Random.Range(0, _pickedArtifacts.Count)]);
	}
	
	/// <summary>
	/// Reverses the trait, forgets the artifact and raises ArtifactRemovedEvent.
	/// </summary>
	private void RemoveArtifact ( IArtifact artifact)
	{
		artifact.RemoveTrait(_combatCharacter, _mapCharacter);
		_pickedArtifacts.Remove(artifact);
		ArtifactRemovedEvent(artifact);
		
		_uiManager.TempShowArtifacts();
	}
	
	public int GetNumberOfPickedArtifacts ()
	{
		return _pickedArtifacts.Count;	
	}
}
