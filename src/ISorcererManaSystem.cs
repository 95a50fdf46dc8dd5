/*
 * Store for three mana pools (fire, earth and water), each with its own change event and its own
 * add and spend methods, plus random spending, clearing and generation from a screen position.
 */
using UnityEngine;

public interface ISorcererManaSystem {

    event ISorcererManaSystemSpace.ManaChangedDelegate FireManaChangedEvent;
    event ISorcererManaSystemSpace.ManaChangedDelegate EarthManaChangedEvent;
    event ISorcererManaSystemSpace.ManaChangedDelegate WaterManaChangedEvent;

    /// <summary>
    /// Carries an int; AllowsOverspending is the matching on/off switch.
    /// </summary>
    event System.Action<int> OverspentManaEvent;

    int FireMana { get; }
    int EarthMana { get; }
    int WaterMana { get; }

    bool AllowsOverspending { get; set; }

    void Clear();

    void AddFireMana(int added);
    void AddEarthMana(int added);
    void AddWaterMana(int added);

    /// <summary>
    /// Takes a Vector2 start position, while the spend methods take Vector3 end positions.
    /// </summary>
    void GenerateMana(Vector2 dooberStartPosition);

    /// <summary>
    /// If endPosition is omitted, it is new Vector3(), the zero vector.
    /// </summary>
    void SpendRandomMana(int manaToSpend, Vector3 endPosition = new Vector3());

    void SpendFireMana(int spent, Vector3 endPosition = new Vector3());
    void SpendEarthMana(int spent, Vector3 endPosition = new Vector3());
    void SpendWaterMana(int spent, Vector3 endPosition = new Vector3());
}
