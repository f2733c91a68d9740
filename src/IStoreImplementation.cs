/*
 * Builds Soomla store assets from the static table of StoreProduct entries: each entry becomes one
 * virtual good bought through the platform market, while currencies, packs and categories stay
 * empty. The table must be filled before GetGoods runs.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

public class IStoreImplementation : IStoreAssets {
	public static ArrayList table;
	public int GetVersion() {
		return 0;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}

	public VirtualGood[] GetGoods() {
		Debug.Log ("**********   GET GOODS **********");
		// The result has one slot per table entry, so good i comes from product i. A null table
		// throws here.
		var returnItems = new VirtualGood[table.Count];
		for (int i = 0; i < table.Count; i++) {
			StoreProduct storeProduct=(StoreProduct)table[i];
			if(storeProduct.productType==MarketItem.Consumable.CONSUMABLE)
			{
				returnItems [i] = new SingleUseVG(
					" ", " ",
					storeProduct.pid,
					new PurchaseWithMarket(storeProduct.pid, storeProduct.price));
			}
			else{
				// Any product not marked consumable becomes a lifetime good, bought once as a
				// non-consumable market item.
				returnItems [i] = new LifetimeVG(
					" ", " ",
					storeProduct.pid,
					new PurchaseWithMarket(new MarketItem(storeProduct.pid, MarketItem.Consumable.NONCONSUMABLE, storeProduct.price)));
			}
		}
		return returnItems;
	}
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
}
