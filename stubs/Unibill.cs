// Stand-in for the Unibill in-app billing SDK: billing answers unpaid unless a test sets testPays.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState
{
	SUCCESS
}

public class PurchasableItem
{
	public string Id;
}

namespace Unibill
{
	public class PurchaseFailedEvent
	{
	}
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	/// <summary>
	/// Test-only: when true, purchases are paid. Nothing in the game or the host sets it.
	/// </summary>
	public static bool testPays;

	public static void Initialise(List<PurchasableItem> runtimeProducts)
	{
		Engine.Later(() =>
		{
			Debug.Log("Unibill: ready");
			onBillerReady?.Invoke(UnibillState.SUCCESS);
		});
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return new PurchasableItem { Id = id };
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Engine.Later(() =>
		{
			Debug.Log("Unibill: purchase of " + item.Id + (testPays ? " complete" : " failed (not paid)"));
			if (testPays)
				onPurchaseComplete?.Invoke(item);
			else
				onPurchaseFailed?.Invoke(new Unibill.PurchaseFailedEvent());
		});
	}

	public static void restoreTransactions()
	{
		Engine.Later(() =>
		{
			Debug.Log("Unibill: restore done, no purchases");
			onTransactionsRestored?.Invoke(true);
		});
	}
}
