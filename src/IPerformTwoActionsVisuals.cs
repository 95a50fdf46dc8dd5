using UnityEngine;

/// <summary>
/// Drives the two-step action choice in order: first action, then second action, then finish to
/// restore the prior mode.
/// </summary>
public interface IPerformTwoActionsVisuals {

    // indicates that the player can select their first action.
    void BeginChoosingFirstAction();
    // indicates that the player has selected their first action and can select their second action
    void BeginChoosingSecondAction();
    // indicates that the player has finished selecting their actions. Returns them to whatever mode they are in.
    void FinishChoosingActions();
}
