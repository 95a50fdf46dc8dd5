/*
 * Base for artifacts. It stores a display name and an art resource name, instantiates that prefab
 * from Resources/Art/Artifacts on request, and leaves applying and removing the trait to
 * subclasses.
 */
using UnityEngine;

public abstract class Artifact : IArtifact {

    private string _artName;

    /// <summary>
    /// The art resource name comes first and the display name second; subclasses must pass them in
    /// this order.
    /// </summary>
    public Artifact(string artName, string artifactName) {
        _artName = artName;
        Name = artifactName;
    }

    public GameObject CreateVisualRepresentation() {
        // Creates a new copy on each call. The as cast yields null if the instantiated object is
        // not a GameObject.
        return Object.Instantiate(Resources.Load("Art/Artifacts/" + _artName)) as GameObject;
    }

    public string Name { get; private set; }
    public abstract void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter);
    public abstract void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter);
}
