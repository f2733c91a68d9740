// Stand-in for the Soomla billing store (namespace Soomla.Store): the catalogue that the game
// hands it is kept, but there is no market here, so every purchase answers unpaid. Only a test's
// own call to StoreEvents.OnMarketPurchase reports a purchase.
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualCurrency { }

	public class VirtualCurrencyPack { }

	public class VirtualCategory { }

	public class MarketItem
	{
		public enum Consumable { NONCONSUMABLE, CONSUMABLE }

		public string ProductId;
		public Consumable consumable;
		public double Price;

		public MarketItem(string productId, Consumable consumable, double price)
		{
			ProductId = productId;
			this.consumable = consumable;
			Price = price;
		}
	}

	public class PurchaseWithMarket
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
			: this(new MarketItem(productId, MarketItem.Consumable.CONSUMABLE, price)) { }

		public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
	}

	public abstract class PurchasableVirtualItem
	{
		public string ID;
		public PurchaseWithMarket PurchaseType;

		/// <summary>
		/// Soomla's item keeps the name and description, but this stub drops both.
		/// </summary>
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
		{
			ID = itemId;
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public static class SoomlaStore
	{
		internal static VirtualGood[] goods;

		public static void Initialize(IStoreAssets storeAssets)
		{
			if (goods != null)
			{
				Debug.Log("SoomlaStore: already initialized; the first catalogue stays");
				return;
			}
			goods = storeAssets.GetGoods();
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			var good = SoomlaStore.goods?.FirstOrDefault(g => g.ID == itemId);
			// An unknown ID is only logged here, where Soomla's StoreInventory.BuyItem throws
			// VirtualItemNotFoundException; a known one never reaches a market, so no purchase
			// event follows.
			if (good == null)
				Debug.Log("StoreInventory: no good " + itemId);
			else
				Debug.Log("StoreInventory: market asked for " + itemId + "; no market here, so it stays unpaid");
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<string> OnMarketItemsRefreshFailed;
	}
}
