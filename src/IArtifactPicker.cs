/*
 * Offers a list of artifacts and reports the outcome through ArtifactPickedDelegate instead of a
 * return value.
 */
using System.Collections.Generic;

public interface IArtifactPicker
{
	void PickArtifact(List<IArtifact> artifacts, ArtifactSpace.ArtifactPickedDelegate callback);
}
