using UnityEngine;

/// <summary>
/// Car choice screen: steps through every model, shows the locks on additional cars not yet
/// unlocked, and sets up the race from the chosen car.
/// </summary>
public class CarSelectPane : Pane, IEscapeBackable
{
	public static CarSelectPane instance;

	public GameObject additionalCarLocks;
	public TextMesh carNameDisplay;

	CarModel selected;

	/// <summary>
	/// Called by MenuController.Awake, even while the pane is inactive.
	/// </summary>
	public void Init()
	{
		instance = this;
		ShowCar();
	}

	void OnEnable()
	{
		EscapeButtonHandler.Register(this);
		RefreshLocks();
	}

	void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}

	void ShowCar()
	{
		carNameDisplay.text = selected.ToString();
		RefreshLocks();
	}

	public void RefreshLocks()
	{
		additionalCarLocks.SetActive(IsLocked());
		additionalCarLocks.GetComponent<AdditionalCars>().RefreshState();
	}

	/// <summary>
	/// BarrierXT to Dragonfly are stored as "AdditionalCar6" to "AdditionalCar9"; "1" unlocks.
	/// </summary>
	bool IsLocked()
	{
		return selected >= CarModel.BarrierXT && SecurePrefs.GetString("AdditionalCar" + (int)selected, "0") != "1";
	}

	/// <summary>
	/// Left from the first model wraps to the last, and right from the last to the first.
	/// </summary>
	void Step(int by)
	{
		selected = (CarModel)(((int)selected + by + 10) % 10);
		ShowCar();
	}

	void CarLeftAction()
	{
		Step(-1);
	}

	void CarRightAction()
	{
		Step(1);
	}

	void ContinueAction()
	{
		if (!IsLocked())
		{
			Global.raceData = new RaceData(new CarInfo(selected, 0), 3);
			MenuController.instance.ContinueFromCarSelect();
		}
	}

	void BackAction()
	{
		MenuController.instance.BackFromCarSelect();
	}

	public void EscapeButtonAction()
	{
		BackAction();
	}
}
