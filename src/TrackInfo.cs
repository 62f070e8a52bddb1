/// <summary>
/// The track of a race, its direction and the settings track select adds.
/// </summary>
public class TrackInfo
{
	public enum Track
	{
		Monza,
		Canyon,
		Country,
		Desert
	}

	public Track track;
	public bool reversed;
	public bool ranked;
	/// <summary>Laps to race instead of the track's own count; 0 keeps it.</summary>
	public int lapOverride;
	public int additionalParam;

	public TrackInfo(Track track, bool reversed, bool ranked)
	{
		this.track = track;
		this.reversed = reversed;
		this.ranked = ranked;
	}

	/// <summary>
	/// The level of a track carries the track's name.
	/// </summary>
	public string GetTrackLevelName()
	{
		return track.ToString();
	}
}
