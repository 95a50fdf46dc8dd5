using UnityEngine;

/// <summary>
/// Builds the purchasers that make the sorcerer's spells cost mana, souls, shadow mana or arcane.
/// The resources are registered here before any spell is built. Mana spent on a world-map spell
/// flies to the player on the map; for a combat spell the purchaser's own fallback point is used.
/// </summary>
public class ActionPurchaserFactory {
	public static PlayerCharacter _playerCharacter;
	public static ShadowManaSource _shadowManaSource;
	public static ArcaneManager _arcane;
	private static SoulEater _soulEater;
	private static ISorcererManaSystem _manaSystem;

	public static void RegisterSoulEater(SoulEater soulEater) {
		_soulEater = soulEater;
	}

	public static void RegisterSorcererManaSystem(SorcererManaSystem manaSystem) {
		_manaSystem = manaSystem;
	}

	public static IActionPurchaser CreatePurchaserFromSorcererMana(int fireCost, int earthCost, int waterCost, bool isWorldSpell) {
		return new ActionPurchaserSorcererMana(fireCost, earthCost, waterCost, _manaSystem, GetEndPoint(isWorldSpell));
	}

	public static IActionPurchaser CreatePurchaserFromSouls(int soulCost) {
		return new ActionPurchaserSorcererSouls(soulCost, _soulEater);
	}

	public static IActionPurchaser CreatePurchaserFromShadowMana(int cost, bool isWorldSpell) {
		return new ActionPurchaserShadowMana(cost, _shadowManaSource, GetEndPoint(isWorldSpell));
	}

	public static IActionPurchaser CreatePurchaserFromArcane(int cost) {
		return new ActionPurchaserArcane(cost, _arcane);
	}

	private static Transform GetEndPoint(bool isWorldSpell) {
		return isWorldSpell ? (_playerCharacter.Visuals as MapCharacterVisuals).transform : null;
	}
}
