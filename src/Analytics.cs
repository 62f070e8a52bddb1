public static class Analytics
{
	/// <summary>
	/// The Google Analytics tracker.
	/// </summary>
	public static GoogleUniversalAnalytics gua
	{
		get { return GoogleUniversalAnalytics.Instance; }
	}
}
