/*
 * Display for the fire, earth and water pools: each pool has an Update call with a mana value, an
 * Add call with an amount, and a doober created from a Vector2 start.
 */
using UnityEngine;

public interface ISorcererManaSystemVisuals {

    void UpdateFireMana(int mana);
    void AddFireMana(int amount);

    void UpdateEarthMana(int mana);
    void AddEarthMana(int amount);

    void UpdateWaterMana(int mana);
    void AddWaterMana(int amount);

    /// <summary>
    /// If endPosition is omitted, it is the zero vector.
    /// </summary>
    void CreateFireDoober(Vector2 startPosition, bool playSound, Vector3 endPosition = new Vector3());
    void CreateEarthDoober(Vector2 startPosition, bool playSound, Vector3 endPosition = new Vector3());
    void CreateWaterDoober(Vector2 startPosition, bool playSound, Vector3 endPosition = new Vector3());
}
