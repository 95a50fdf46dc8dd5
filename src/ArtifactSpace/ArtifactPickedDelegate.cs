/*
 * Signature for a callback that receives one IArtifact.
 */
namespace ArtifactSpace {

    public delegate void ArtifactPickedDelegate(IArtifact artifact);
}
