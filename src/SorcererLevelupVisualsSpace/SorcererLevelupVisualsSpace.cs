/*
 * Signature of the callback through which ISorcererLevelUpVisuals.PickTrait returns the chosen
 * IArtifact.
 */
namespace SorcererLevelupVisualsSpace {

    public delegate void TraitChosenDelegate(IArtifact chosen);
}
