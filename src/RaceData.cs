using UnityEngine;

/// <summary>
/// The race being set up: its track and its cars, the player's first.
/// </summary>
public class RaceData
{
	public TrackInfo trackInfo;
	public CarInfo[] carInfos;

	/// <summary>
	/// The player drives under PlayerData.name; each opponent gets a random one of the first six
	/// models, skin 0 and a name from NameManager.
	/// </summary>
	public RaceData(CarInfo player, int opponentCount)
	{
		player.name = PlayerData.name;
		carInfos = new CarInfo[opponentCount + 1];
		carInfos[0] = player;
		string[] names = NameManager.GetRandomNames(opponentCount);
		for (int i = 1; i < carInfos.Length; i++)
		{
			carInfos[i] = new CarInfo((CarModel)Random.Range(0, 6), 0);
			carInfos[i].name = names[i - 1];
		}
	}

	/// <summary>
	/// Gives every opponent the player's model.
	/// </summary>
	public void EqualizeOpponents()
	{
		for (int i = 1; i < carInfos.Length; i++)
		{
			carInfos[i].model = carInfos[0].model;
		}
	}
}
