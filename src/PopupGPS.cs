/*
 * Holds a static reference set by Init so static Show and Hide can reach the popup; both do
 * nothing before Init. While visible it registers for escape and reports itself to the ad manager
 * as a shop.
 */
using UnityEngine;

public class PopupGPS : MonoBehaviour, IEscapeBackable {

	private static PopupGPS instance;
	
	public void Init()
	{
		instance = this;
	}

	public static void Show()
	{
		if(instance)
		{
			instance.gameObject.SetActive(true);
		}
	}

	public static void Hide()
	{
		if(instance)
		{
			instance.gameObject.SetActive(false);
		}
	}

	private void CancelAction()
	{
		gameObject.SetActive(false);
	}

	private void ContinueAction()
	{
		GameServices.AuthenticatePlayer();
	}

	private void OnEnable()
	{
		EscapeButtonHandler.Register(this);

		AdManager.EnteredShop();
	}
	
	private void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);

		AdManager.LeftShop();
	}

	public void EscapeButtonAction()
	{
		CancelAction();
	}
}
