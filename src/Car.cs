using UnityEngine;

/// <summary>
/// A drivable car: its model, and the race id and driver name it was spawned with.
/// </summary>
public class Car : MonoBehaviour
{
	public CarModel type;
	public int id;
	public string driverName;

	public void Init(int id, string name)
	{
		this.id = id;
		driverName = name;
	}
}
