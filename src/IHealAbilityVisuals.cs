/// <summary>
/// Heal button display wired with a press callback and a usability-check delegate.
/// </summary>
public interface IHealAbilityVisuals
{
	void Init(HealAbilityVisualsSpace.HealButtonHitDelegate buttonCallback, HealAbilityVisualsSpace.CanUseDelegate canUseCheck);
}
