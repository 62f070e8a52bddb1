namespace EventExtensions
{
	/// <summary>
	/// Handler of the game's parameterless static events.
	/// </summary>
	public delegate void EventDelegate();

	public static class EventExtensions
	{
		/// <summary>
		/// Calls every listener of the event; does nothing when nobody listens.
		/// </summary>
		public static void Fire(EventDelegate handler)
		{
			if (handler != null)
			{
				handler();
			}
		}
	}
}
