/*
 * Sets up Unibill purchasing for a single UnlockEverything item. Create spawns one StoreManager
 * under the persistent anchor. Its Start hooks the Unibiller events, initialises the biller and
 * looks up the item. A completed purchase marks the premium version, sets four additional-car
 * flags, hides the car-select locks and stops instant-video ads. Purchases and restores show a
 * no-network popup when offline.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	public static PurchasableItem UnlockEverything;

	static bool productsLoaded;

	public static void Create()
	{
		if(!initialized)
		{
			CreationHelper.SpawnScriptInstance<StoreManager>(PersistentAnchor.Get());
			initialized = true;
		}
	}

	void Start()
	{
		Init();

		UnlockEverything = Unibiller.GetPurchasableItemById("UnlockEverything");
	}

	/// <summary>
	/// Each call adds the handlers again, so a second call would run every callback twice.
	/// </summary>
	public static void Init()
	{
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;

		Unibiller.onPurchaseComplete += onPurchased;
		Unibiller.onBillerReady += onInitialised;
		
		Unibiller.Initialise(null);
	}

	static void HandleonPurchaseFailed (Unibill.PurchaseFailedEvent obj)
	{
	}

	static bool canMakePurchases = true;

	public static void onInitialised (UnibillState result)
	{
		UnityEngine.Debug.Log("unibil - onInitialised - " + result);
	}

	public static void onTransactionsRestored (bool success)
	{
		Debug.Log("onTransactionsRestored - " + success);
	}

	/// <summary>
	/// Every completed purchase is handled as UnlockEverything, whatever the item.
	/// </summary>
	public static void onPurchased (PurchasableItem item)
	{

		if(PlayerData.premiumVersion == false)
		{
			PlayerData.PremiumBought();
		}
		
		SecurePrefs.SetString("AdditionalCar6", "1");
		SecurePrefs.SetString("AdditionalCar7", "1");
		SecurePrefs.SetString("AdditionalCar8", "1");
		SecurePrefs.SetString("AdditionalCar9", "1");
		
		// Only panes and ad objects that already exist are updated here.
		if(CarSelectPane.instance != null)
		{
			CarSelectPane.instance.additionalCarLocks.SetActive(false);
		}
		
		if (AdColonyInstantVideo.instance != null)
		{
			AdColonyInstantVideo.instance.Hide(true);
			AdColonyInstantVideo.instance.SetCanShow(false);
		}
	}

	public static void onCancelled (PurchasableItem item)
	{
	}

	public static void onFailed (PurchasableItem item)
	{
	}

	public enum PurchableType
	{
		none,
		unlockEverything
	}

	static void GetIAP(int itemNum)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			MenuController.instance.noNetPopupGeneral.SetActive(true);
		}
		else
		{
			Unibiller.initiatePurchase(UnlockEverything, string.Empty);
		}
	}

	static bool initialized = false;

	/// <summary>
	/// itemNum is ignored, and the only item purchased is UnlockEverything.
	/// </summary>
	public static void GetItem(int itemNum)
	{
		GetIAP(0);
	}
	
	public static void Restore()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			MenuController.instance.noNetPopupGeneral.SetActive(true);
		}
		else
		{
			Unibiller.restoreTransactions();
		}
	}
}
