/*
 * Keeps the sorcerer's arcane count between 0 and kMaxArcane and mirrors every change onto an
 * ArcaneVisuals. The constructor hooks two sources of income: each action the sorcerer performs
 * and each action picked from the world card hand grants one arcane. ActionPurchaserArcane reads
 * Arcane and calls SpendArcane and GainArcane to charge and refund.
 */
using UnityEngine;

public class ArcaneManager {

    public const int kMaxArcane = 20;
    const int kStartingArcane = 6;

    // ---------------------------------------------------------------------------------
    // Member Variables
    // ---------------------------------------------------------------------------------
    private int _arcane;
    private ArcaneVisuals _visuals;

    // ---------------------------------------------------------------------------------
    // Member Functions
    // ---------------------------------------------------------------------------------
    public ArcaneManager(CombatCharacter sorcerer, CardHand worldCards, ArcaneVisuals visuals)
    {
        _visuals = visuals;
        // The visuals must know the cap before the first UpdateArcane, which the starting grant
        // below triggers.
        _visuals.Init(kMaxArcane);

        sorcerer.PerformActionEvent += SpellPicked;

        // The anonymous handler ignores which action was picked. No reference to it is kept, so it
        // stays subscribed for as long as the card hand exists.
        worldCards.ActionPickedEvent += delegate (GameAction.IAction var) { 
			SpellPicked();
		};

		// Starts at 6 by way of GainArcane, so the clamp and the visual update both apply.
		GainArcane(kStartingArcane);

        FactoryRegistrationManager.RegisterArcaneManager(this);
        
    }

    // ---------------------------------------------------------------------------------
    public int Arcane {
        get {
            return _arcane;
        }
    }

    // ---------------------------------------------------------------------------------
    private void SpellPicked()
    {
        GainArcane(1);
    }

    // ---------------------------------------------------------------------------------
    public void GainArcane(int amount) {
        _arcane += amount;
        // Clamp example: at 18, gaining 5 gives 23, which is stored as 20.
        _arcane = Mathf.Min(kMaxArcane, _arcane);

        _visuals.UpdateArcane(_arcane);
    }

    // ---------------------------------------------------------------------------------
    public void SpendArcane(int amount) {
        _arcane -= amount;
        // Overspending floors at zero: 2 minus 5 stores 0, not -3.
        _arcane = Mathf.Max(0, _arcane);

        _visuals.UpdateArcane(_arcane);
    }
}
