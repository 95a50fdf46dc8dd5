/// <summary>
/// An animation that is given its owner's visuals and is started with a callback to invoke when it
/// finishes.
/// </summary>
public interface ICombatAnimation
{
	void SetOwnerVisuals(ICombatCharacterVisuals visuals);
	void BeginAnimation(CombatAnimationSpace.CombatAnimationFinished callback);
}
