using UnityEngine;

/// <summary>
/// The first scene's script: loads the menu, shows the entry interstitial there, then hands the
/// menu its back button and banner and goes away.
/// </summary>
public class Loader : MonoBehaviour
{
	public static Loader instance;
	public static bool loaderDone;

	bool menuEntered;
	bool done;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		Application.LoadLevel("Main");
	}

	void Update()
	{
		if (!menuEntered && Application.loadedLevelName == "Main")
		{
			menuEntered = true;
			AdManager.EnteredMenu(true, Done);
		}
	}

	/// <summary>
	/// Runs once, when the entry interstitial closes (or at once when there is none).
	/// </summary>
	void Done()
	{
		if (done)
		{
			return;
		}
		done = true;
		loaderDone = true;
		// The menu sits under whatever popup opened meanwhile, as when it registers in its own Awake.
		EscapeButtonHandler.backStack.Insert(0, MenuController.instance);
		AdManager.ShowBanner();
		if (AdColonyInstantVideo.instance != null)
		{
			AdColonyInstantVideo.instance.CheckAgain();
		}
		Destroy(gameObject);
	}
}
