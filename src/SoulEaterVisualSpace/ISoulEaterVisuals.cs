/*
 * Soul eater display: Init takes a callback with a Vector3 origin, a bool check and a
 * SoulManagementSheet, and UpdateSoulQuantity shows souls and mana generated.
 */
using UnityEngine;

namespace SoulEaterVisualSpace {
    public delegate void GenerateManaHitDelegate(Vector3 dooberOrigin);
    public delegate bool CanUseDelegate();
}

public interface ISoulEaterVisuals {

    void UpdateSoulQuantity(int souls, int manaGenerated);

    void Init(SoulEaterVisualSpace.GenerateManaHitDelegate buttonCallback, SoulEaterVisualSpace.CanUseDelegate canUseCallback, SoulManagementSheet soulManagementSheet);
}
