/*
 * Draws an IMGUI chooser for traits, which here are artifacts. PickTrait stores the offered list
 * and callback and turns drawing on. Each OnGUI pass then draws a labelled box and one button per
 * artifact in a row, passing their rects and names to GUIButtonMouseOverHelper for hover handling.
 * A click stops the drawing and hands the chosen artifact to the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class SorcererLevelUpVisuals : MonoBehaviour, ISorcererLevelUpVisuals
{
	/// <summary>
	/// Step between button left edges; with the defaults the buttons start at x = 300, 350 and 400.
	/// </summary>
	public int _buttonXMoveOverBy = 50;
	public Rect _traitPickDescriptionPanel = new Rect(300, 400, 100, 50);
	public Rect _initialTraitButton = new Rect(300, 500, 100, 50);
	
	private SorcererLevelupVisualsSpace.TraitChosenDelegate _finishedPickingTrait;
	private bool _isPickingTraits = false;
	private List<IArtifact> _traits;
	
	
	public void PickTrait(List<IArtifact> traits, SorcererLevelupVisualsSpace.TraitChosenDelegate callback)
	{
		_finishedPickingTrait = callback;
		_isPickingTraits = true;
		_traits = traits;
	}
	
	private void OnGUI()
	{
		if (_isPickingTraits)
		{
			ShowTraitPickingButtons();
		}
	}
	
	private void ShowTraitPickingButtons()
	{
		GUI.Box(_traitPickDescriptionPanel, "Choose New Trait");
		
		List<GUIButtonMouseOverHelper.ButtonInfo> buttonInfo = new List<GUIButtonMouseOverHelper.ButtonInfo>();
		
		int numInChoices = 0;
		foreach (IArtifact trait in _traits)
		{
			GUIButtonMouseOverHelper.ButtonInfo binfo = new GUIButtonMouseOverHelper.ButtonInfo();
			// The same rect as the button drawn below, so hover handling matches what is clicked.
			binfo._buttonRect = new Rect(_initialTraitButton.x + numInChoices*_buttonXMoveOverBy, _initialTraitButton.y, _initialTraitButton.width, _initialTraitButton.height);
			binfo._buttonName = trait.Name;
			buttonInfo.Add(binfo);
			
			if (GUI.Button(new Rect(_initialTraitButton.x + numInChoices*_buttonXMoveOverBy, _initialTraitButton.y, _initialTraitButton.width, _initialTraitButton.height), trait.Name))
			{
				FinishPickingTrait(trait);	
			}
			numInChoices += 1;
		}
		
		GUIButtonMouseOverHelper.Instance.HandleButtonMouseovers(buttonInfo);
	}
	
	/// <summary>
	/// The flag is cleared before the callback, so a callback that calls PickTrait again turns
	/// drawing back on with the new list.
	/// </summary>
	private void FinishPickingTrait(IArtifact trait)
	{
		_isPickingTraits = false;
		_finishedPickingTrait(trait);		
	}	
}
