/// <summary>
/// Forwards the heal ability's activation callback and usability check to the heal button on the
/// soul management sheet.
/// </summary>
public class HealVisuals : IHealAbilityVisuals
{
    private SoulManagementSheet _soulManagementSheet;

    public HealVisuals(SoulManagementSheet soulManagementSheet)
    {
        _soulManagementSheet = soulManagementSheet;
    }

    public void Init(HealAbilityVisualsSpace.HealButtonHitDelegate buttonCallback, HealAbilityVisualsSpace.CanUseDelegate canUseCheck)
    {
        _soulManagementSheet.SetupHealButton(buttonCallback, canUseCheck);
    }
}
