/*
 * Holds arrays of replay TextAssets, one per car model, for one track, and returns the text of a
 * random recording. It avoids names returned recently, in a history shared by all cars on this
 * track.
 */
using UnityEngine;
using System.Collections.Generic;

//Should hold the replay recordings for
//bullet blaze r18 sunstorm tsunami vice

public class TrackRecordings : MonoBehaviour
{
	public TextAsset[] bullet;

	public TextAsset[] blaze;
	
	public TextAsset[] r18;
	
	public TextAsset[] sunstorm;
	
	public TextAsset[] tsunami;

	public TextAsset[] vice;

	private Queue<string> lastUsedNames = new Queue<string>();


	public string GetRandomForCar(CarModel model)
	{
		TextAsset[] recordings = null;

		// Models not listed here yield an empty string.
		switch (model)
		{
			case CarModel.Blaze:
				recordings = blaze;
				break;
				
			case CarModel.Bullet:
				recordings = bullet;
				break;
				
			case CarModel.R18:
				recordings = r18;
				break;
				
			case CarModel.Sunstorm:
				recordings = sunstorm;
				break;
				
			case CarModel.Tsunami:
				recordings = tsunami;
				break;
				
			case CarModel.Vice:
				recordings = vice;
				break;
		}

		if (recordings == null)
		{
			return string.Empty;
		}

		return GetRandomNotUsed(recordings).text;
	}

	public TextAsset GetRandomNotUsed(TextAsset[] carRecords)
	{
		TextAsset returnedName;

		while (true)
		{
			returnedName = carRecords.GetRandom();

			// A recent name is redrawn only while the array is longer than the history. Example:
			// with 2 recordings and 3 remembered names, the first draw is accepted even if it
			// repeats.
			if (lastUsedNames.Contains(returnedName.name) && carRecords.Length > lastUsedNames.Count)
			{
				continue;
			}


			break;
		}


		lastUsedNames.Enqueue(returnedName.name);

		// Keeps only the last 3 names returned.
		if (lastUsedNames.Count > 3)
		{
			lastUsedNames.Dequeue();
		}
		
		return returnedName;
	}
}
