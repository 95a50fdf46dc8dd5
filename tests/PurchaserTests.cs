/*
 * Checks purchasers built from sorcerer mana costs against the empty mana pool made for each test.
 * They can afford a buy only when every listed type is covered, unless the pool allows
 * overspending. Buying subtracts the cost and ReturnCost adds it back.
 */
using Xunit;

public class PurchaserTests : GameTest
{
	readonly SorcererManaSystem _mana;

	public PurchaserTests()
	{
		_mana = CreateEmptyManaSystem();
	}

	[Fact]
	public void SorcererMana_CannotBuyWithoutEnoughOfEachType_BuyingPays_ReturningRefunds()
	{
		// The three counts are fire, earth and water, as the balances asserted below show: 2 fire
		// and 1 water.
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana(2, 0, 1, false);
		_mana.AddFireMana(5);
		Assert.False(purchaser.CanAfford());
		_mana.AddWaterMana(1);
		Assert.True(purchaser.CanAfford());

		purchaser.PurchaseAction();
		Assert.Equal(3, _mana.FireMana);
		Assert.Equal(0, _mana.WaterMana);
		Assert.False(purchaser.CanAfford());

		purchaser.ReturnCost();
		Assert.Equal(5, _mana.FireMana);
		Assert.Equal(1, _mana.WaterMana);
	}

	[Fact]
	public void SorcererMana_Overspending_AllowsTheBuy_ButManaStopsAtZeroAndTheShortfallIsReported()
	{
		int shortfall = 0;
		_mana.OverspentManaEvent += amount => shortfall += amount;
		_mana.AddEarthMana(1);
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana(0, 3, 0, false);
		Assert.False(purchaser.CanAfford());

		_mana.AllowsOverspending = true;
		Assert.True(purchaser.CanAfford());
		purchaser.PurchaseAction();
		Assert.Equal(0, _mana.EarthMana);
		// The cost was 3 earth against 1 held, so mana stops at 0 and the event reports the 2 that
		// could not be paid.
		Assert.Equal(2, shortfall);
	}
}
