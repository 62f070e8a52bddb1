/*
 * Toggles between a watch-video button and a buy button, and sends a car request either to the
 * video panel or to store item 0, using the same three-part condition in both places.
 */
using UnityEngine;

public class AdditionalCars : MonoBehaviour
{
	public static AdditionalCars instance;

	public GameObject watch;
	public GameObject buy;

	void Awake()
	{
		instance = this;
		RefreshState();
	}

	/// <summary>
	/// Watch appears only if the panel exists, has finished sliding in and a video is ready; in
	/// every other case buy appears.
	/// </summary>
	public void RefreshState()
	{
		if (AdColonyInstantVideo.instance!=null && AdColonyInstantVideo.instance.shown && AdManager.IsVideoReady())
		{
			watch.SetActive(true);
			buy.SetActive(false);
		}
		else
		{
			buy.SetActive(true);
			watch.SetActive(false);
		}
	}

	public void GetCar()
	{
		if(AdColonyInstantVideo.instance!=null && AdColonyInstantVideo.instance.shown && AdManager.IsVideoReady())
		{
			AdColonyInstantVideo.instance.PlayVideo();
		}
		else
		{
			StoreManager.GetItem(0);
		}
	}
}
