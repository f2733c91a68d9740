/*
 * Each test starts from the scene that Play loads. The tests check three store paths: a reported
 * market purchase adds a pack's cash, store items ask the market for a product, and the product
 * table is turned into single-use or lifetime goods.
 */
using System.Collections;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	public StoreTests()
	{
		Play("MainMenuScript.MenuButtonHandler Play");
	}

	[Fact]
	public void AReportedPurchaseAddsThePacksCashAndSavesIt()
	{
		int before = PlayerData.currency;
		// This pack has blank names and product currency2, and reporting its purchase adds 45000
		// both to memory and to the saved Currency pref.
		var pack = new SingleUseVG(" ", " ", "currency2", new PurchaseWithMarket("currency2", 0));
		StoreEvents.OnMarketPurchase(pack, "", new Dictionary<string, string>());
		Assert.Equal(before + 45000, PlayerData.currency);
		Assert.Equal(before + 45000, PlayerPrefs.GetInt("Currency"));
	}

	[Fact]
	public void PurchaseStoreItemAsksTheMarketWhichLeavesItUnpaid()
	{
		Play("MenuScript.Store");
		Assert.True(Shown("StoreLayer"));
		// Item 9 leaves the layer open and asks the market nothing, while item 3 closes the layer
		// and asks for currency3.
		Play("MenuScript.PurchaseStoreItem 9");
		Assert.True(Shown("StoreLayer"));
		Assert.DoesNotContain("market asked", output.ToString());
		Play("MenuScript.PurchaseStoreItem 3");
		Assert.False(Shown("StoreLayer"));
		Assert.Contains("market asked for currency3", output.ToString());
		// The shown cash stays at 20,000, because asking the market adds nothing until a purchase
		// is reported.
		Assert.Equal("20,000", Text("currency"));
		Play("MenuScript.Store", "MenuScript.CloseStore");
		Assert.False(Shown("StoreLayer"));
	}

	[Fact]
	public void GetGoodsMakesConsumablesSingleUseAndOthersLifetime()
	{
		// A static table takes the place of the market's product list, so GetGoods maps exactly
		// these two entries, in this order.
		IStoreImplementation.table = new ArrayList {
			new StoreProduct("pack", MarketItem.Consumable.CONSUMABLE, 1),
			new StoreProduct("forever", MarketItem.Consumable.NONCONSUMABLE, 1) };
		var goods = new IStoreImplementation().GetGoods();
		Assert.IsType<SingleUseVG>(goods[0]);
		Assert.Equal("pack", goods[0].ID);
		Assert.IsType<LifetimeVG>(goods[1]);
		Assert.Equal(MarketItem.Consumable.NONCONSUMABLE, goods[1].PurchaseType.MarketItem.consumable);
	}
}
