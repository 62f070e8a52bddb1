/*
 * Store page that tells the ad manager it is a shop while enabled, closes itself once premium is
 * unlocked, and on back tells the menu to resend the underlying screen's analytics.
 */
using UnityEngine;

public class StorePage : MonoBehaviour, IEscapeBackable {
	
	void Start()
	{
		// Subscribed in Start and removed in OnDestroy, so a purchase hides the page even when it
		// is not in front.
		PlayerData.PremiumUnlockedEvent += UnlockPurchased;
	}

	private void OnDestroy()
	{
		PlayerData.PremiumUnlockedEvent -= UnlockPurchased;
	}

	void OnEnable()
	{
		AdManager.EnteredShop();

		EscapeButtonHandler.Register(this);
	}

	void OnDisable()
	{
		AdManager.LeftShop();

		EscapeButtonHandler.Deregister(this);
	}

	private void UnlockPurchased()
	{
		gameObject.SetActive(false);
	}

/** Buttons **/
	
	private void BackAction()
	{
		gameObject.SetActive(false);

		MenuController.instance.StoreHidden();
	}
	
	public void UnlockAction()
	{
		// Requests store item 0; StoreUnlocker also calls this.
		StoreManager.GetItem(0);
	}

	private void RestoreAction()
	{
		StoreManager.Restore();
	}

	public void EscapeButtonAction()
	{
		BackAction();
	}
}
