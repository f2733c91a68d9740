using UnityEngine;
using System.Collections;
using Soomla.Store;
using System;
using System.Collections.Generic;

/** 
 * Class that contains all relevant information for a purchasable item
 * pid - Unique key to identify the purchasable item
 * productType - Soomla MarketItem.Consumable enum detailing the type of purchasable item
 * points - int value that indicates how many points the user gets for purchasing the item
 */ 
public class StoreProduct 
{
	//Unique product key
	public string pid;
	
	//Type of product - Consumable or not
	public MarketItem.Consumable productType;

	//Points associated with the unique product key
	public int points;

	//Market price of the product
	public double price;
	
	/** 
	 * Constructor - initialised with product keys and up sell point values
	 */ 
	public StoreProduct(string pid_ , MarketItem.Consumable productType_, int points_){
		pid = pid_;
		productType = productType_;
		points = points_;
	}
}

/// <summary>
/// Registers the currency products with the Soomla store and credits the player when a market
/// purchase completes.
/// </summary>
public class InAppStore : MonoBehaviour
{

	//Store interface class handle
	IStoreImplementation storeInterface;

	//List of purchasable items along with their product keys and up sell points value
	public ArrayList table = new ArrayList();

	public InAppStore()
	{
		// The constructor runs Start directly, so the table fill and event subscriptions can
		// happen before Unity's own Start call.
		Start();
	}

	/** 
	 * Called before game has begun - used to instantiate purchasable items
	 * initialise purchase completion handlers
	 */ 
	void Start () {

     
           // Products are added only while Constants.addTableCheck is false. After it is set,
           // later runs skip the adds and pass this instance's table as it stands.
           if (!Constants.addTableCheck)
            {
            //google consumable items key are added form here 1 to 4 are cash * 4
          
        
        
        table.Add (new StoreProduct ("currency1", MarketItem.Consumable.CONSUMABLE, 20000));
        table.Add(new StoreProduct("currency2", MarketItem.Consumable.CONSUMABLE, 45000));
        table.Add(new StoreProduct("currency3", MarketItem.Consumable.CONSUMABLE, 95000));
        table.Add(new StoreProduct("currency4", MarketItem.Consumable.CONSUMABLE, 200000));
        
        Constants.addTableCheck = true;
            }
        
		//Initialise purchasable items
		IStoreImplementation.table = table;
		//Initialise Soomla store
        SoomlaStore.Initialize(storeInterface = new IStoreImplementation());

		//Initialise on purchase success event listener
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        // Each run of Start adds another subscription, so each extra run makes the handler fire
        // once more per event.
        StoreEvents.OnMarketItemsRefreshFailed += OnMarketPurchaseFail ;

		Debug.Log ("Initializing InappStore");
	}

	/** 
	 * returns handle to Soomla store interface
	 */ 
	public IStoreImplementation GetStoreInterface(){
		return storeInterface;
	}

	/** 
	 * Function to initiate the purchase function from the Soomla Store
	 */ 
	public void purchaseInApp(string value){
		//Display identified product key 
		Debug.Log ("**** Purchasing:   " + value);



			// No result is returned here. Success arrives through StoreEvents.OnMarketPurchase.
			StoreInventory.BuyItem (value);
	}

	/** 
	 * Listener triggered on in app purchase event
	 */ 
	public event Action<string> OnSuccessfullPurchaseListener;

	/** 
	 * Handles the in app purchase completion event
	 */ 
	public void OnSuccessfullPurchaseEventListener(System.String pid){
		Debug.Log ("Outside *******   Successfully Found: "); 

		//Loop through product table until item with identified unique id is found
		for (int i = 0; i < table.Count; i++) {

			//Cast item from product table to StoreProduct type
			StoreProduct p = (StoreProduct)table [i];

			//Check if the cast item unique id and unique id returned by Soomla Store are equal
			if (pid == p.pid) {
				Debug.Log ("*******   Successfully Found: " + pid + " : " + p.points); 
				if(pid == "currency1")
				{
					PlayerData.AddCurrency(20000);
					Debug.Log("currency1");
				}
				else if(pid == "currency2")
				{
					PlayerData.AddCurrency(45000);
					Debug.Log("currency2");
				}
				else if(pid == "currency3")
				{
					PlayerData.AddCurrency(95000);
					Debug.Log("currency3");
				}
				else if(pid == "currency4")
				{
					PlayerData.AddCurrency(200000);
					Debug.Log("currency4");
				}
                else if(pid == "android.test.purchased")
                {
                    PlayerData.AddCurrency(20000);
                    Debug.Log("currency test");
                }
				else{
					Debug.Log("PID Mismatch");
				}
				break;
			}
			
		}
		Debug.Log ("* ******** * * * *  Successfull Purchase Key: " + pid); 
	}

	/** 
	 * Handles the failiure of an in app purchase
	 */ 
	public void OnFailurePurchaseEventListener(System.String pid){ 
			// Only logs. No currency or state changes on failure.
			Debug.Log ("Outside *******   Failure: "); 
		for (int i = 0; i < table.Count; i++ ) {
			StoreProduct p = (StoreProduct)table [i];
			if (pid == p.pid) {
				Debug.Log ("*******   Failure on " + pid + " : " + p.points); 
				
				break;
			}
			
		}
		Debug.Log ("* ******** * * * *  Failure Purchase Key: " + pid); 
	}

     public void OnMarketPurchase( PurchasableVirtualItem pvi , string payLoad, Dictionary<string, string> extras )
     {
         Debug.Log("inside OnMarketPurchase " + (pvi != null ? pvi.ID : "null"));

         // A null item is logged and ignored, so nothing is credited.
         if (pvi != null)
         {

             this.OnSuccessfullPurchaseEventListener(pvi.ID);
         }

         else
         {
             Debug.Log("inside OnMarketPurchase pvi is null");
         }
     }
     public void OnMarketPurchaseFail(string payLoad)
     {
        
     }

}
