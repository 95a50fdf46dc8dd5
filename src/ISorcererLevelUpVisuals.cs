/*
 * Shows a list of IArtifact traits and hands the chosen one to a callback.
 */
using UnityEngine;
using System.Collections.Generic;

public interface ISorcererLevelUpVisuals {

    void PickTrait(List<IArtifact> traits, SorcererLevelupVisualsSpace.TraitChosenDelegate callback);
}
