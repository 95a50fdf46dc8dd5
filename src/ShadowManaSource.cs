/*
 * Holds the shadow mana count and drives its visuals. Every change goes through the private
 * ShadowMana setter, which reports increases to AddMana and the new total to UpdateMana. Gains
 * happen one unit at a time through GenerateShadow, each spawning an incoming doober at the
 * position set by SetDooberPosition. Spending spawns one outgoing doober per unit toward a given
 * end position. The constructor registers the source with FactoryRegistrationManager and starts it
 * at 3.
 */
using UnityEngine;

public class ShadowManaSource : IManaSource {
    private int _shadowMana;

    private IManaSourceVisuals _visuals;

    private Vector2 _dooberPos;

    // -------------------------------------------------------------------------------------------------
    public ShadowManaSource(IManaSourceVisuals visuals) {
        _visuals = visuals;
        FactoryRegistrationManager.RegisterShadowMana(this);
        // This starting gain runs before any SetDooberPosition call, so its doobers use the
        // default (0, 0) position.
        GainMana(3);
    }

    public int ShadowMana { 
        get { 
            return _shadowMana;
        }
        private set {
            if (value > _shadowMana) {
                // Only increases are reported as added mana; spending and Clear only update the
                // total.
                _visuals.AddMana(value - _shadowMana);
            }
            _shadowMana = value;
            _visuals.UpdateMana(value);
        }
    }

    // -------------------------------------------------------------------------------------------------
    public DecisionMaker.DecisionDelegate GetGenerationDelegate() {
        // Hands the private generator to DecisionMaker, so each generated unit also gets its
        // doober.
        return GenerateShadow;
    }

    // -------------------------------------------------------------------------------------------------
    public void GainMana(int amount) {
        for (int i = 0; i < amount; i++) {
            GenerateShadow();
        }
    }

    // -------------------------------------------------------------------------------------------------
    private void GenerateShadow() {
        ShadowMana++;
        _visuals.CreateDoober(_dooberPos, true, new Vector3());
    }

    // -------------------------------------------------------------------------------------------------
    public bool HasAnyMana() {
        return ShadowMana > 0;
    }

    // -------------------------------------------------------------------------------------------------
    public void SpendMana(int spent, Vector3 endPosition = new Vector3())
    {
        // Unlike ArcaneManager, there is no floor here, so the count goes negative if more is
        // spent than held.
        ShadowMana -= spent;

        // Vector3.zero, the default, means no outgoing doobers. This is why the purchaser falls
        // back to (0, 0.1, 0) when it has no end point.
        if (endPosition != Vector3.zero) {
            for (int i = 0; i < spent; i++)
            {
                _visuals.CreateDoober(Vector3.zero, false, endPosition);
            }
        }
    }

    // -------------------------------------------------------------------------------------------------
    public void Clear() { 
        ShadowMana = 0;
    }

    // -------------------------------------------------------------------------------------------------
    public void SetDooberPosition(Vector2 dooberPos) {
        // Affects only later gains, since each doober reads this position when it is created.
        _dooberPos = dooberPos;
    }
}
