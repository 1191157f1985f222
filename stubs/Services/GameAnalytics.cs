// Stand-in for the GameAnalytics plug-in: each event is recorded, nothing is sent.
using System.Collections.Generic;

public static class GA
{
	public static readonly List<string> events = new List<string>();

	public static void Log(string message) { events.Add("Log:" + message); }

	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName) { events.Add("Design:" + eventName); }
		}

		public static class Business
		{
			public static void NewEvent(string eventName, string currency, int amount)
			{
				events.Add("Business:" + eventName + ":" + currency + ":" + amount);
			}
		}
	}

	internal static void reset() { events.Clear(); }
}
