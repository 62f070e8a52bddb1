/*
 * Spawns a persistent prefab that holds one TrackRecordings set per track and direction, and
 * exposes it as the static instance. GetRandomForCurrentTrack reads the current track from
 * Global.raceData, picks the matching set and asks it for a random recording text for the car
 * model. It returns an empty string when the track matches no set or the chosen field is
 * unassigned.
 */
using UnityEngine;

public class RecordingManager : MonoBehaviour
{
	public static RecordingManager instance;

	public TrackRecordings monzaNormalRecordings;
	public TrackRecordings monzaRevRecordings;

	public TrackRecordings canyonNormalRecordings;
	public TrackRecordings canyonRevRecordings;

	public TrackRecordings countryNormalRecordings;
	public TrackRecordings countryRevRecordings;

	public static void Init()
	{
		instance = CreationHelper.SpawnLocal<RecordingManager>("Recordings/RecordingManager", PersistentAnchor.Get(),Vector3.zero);
	}

	public string GetRandomForCurrentTrack(CarModel model)
	{
		TrackInfo trackInfo = Global.raceData.trackInfo;

		TrackRecordings trackRecordings = null;

		switch (trackInfo.track)
		{
			case TrackInfo.Track.Monza:
			
				if (trackInfo.reversed)
				{
					trackRecordings = monzaRevRecordings;
				}
				else
				{
					trackRecordings = monzaNormalRecordings;
				}

				break;
	
			case TrackInfo.Track.Canyon:
	
				if (trackInfo.reversed)
				{
					trackRecordings = canyonRevRecordings;
				}
				else
				{
					trackRecordings = canyonNormalRecordings;
				}
				
				break;
				
				case TrackInfo.Track.Country:
				
				if (trackInfo.reversed)
				{
					trackRecordings = countryRevRecordings;
				}
				else
				{
					trackRecordings = countryNormalRecordings;
				}
				break;
		}

		if (trackRecordings == null)
		{
			return string.Empty;	
		}

		return trackRecordings.GetRandomForCar(model);
	}
}
