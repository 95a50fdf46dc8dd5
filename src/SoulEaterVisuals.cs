/*
 * Forwards soul-eater display calls to a SoulManagementSheet: Init wires the sheet's mana button
 * to the given callbacks and resets the display to zero, and each update writes the soul count and
 * the mana per soul.
 */
using UnityEngine;

public class SoulEaterVisuals : MonoBehaviour, ISoulEaterVisuals
{
    SoulManagementSheet _soulManagementSheet;

    public void Init( SoulEaterVisualSpace.GenerateManaHitDelegate buttonCallback, SoulEaterVisualSpace.CanUseDelegate canUseCallback, SoulManagementSheet soulManagementSheet )
    {
        _soulManagementSheet = soulManagementSheet;
        _soulManagementSheet.SetupManaGenerationButton( buttonCallback, canUseCallback );
        UpdateSoulQuantity( 0, 0 );
    }

    public void UpdateSoulQuantity( int souls, int manaGenerated )
    {
        _soulManagementSheet.UpdateNumSouls( souls );
        _soulManagementSheet.UpdateManaPerSoul( manaGenerated );
    }
}
