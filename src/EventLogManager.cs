/*
 * Passes game events to GA.API: design events by name, and business events in USD with an integer
 * amount.
 */
using UnityEngine;

public static class EventLogManager  {

	public static void logGAEvents(string EventName) {
		GA.API.Design.NewEvent(EventName);
	}

	public static void logGABusinessEvents(string EventName, int amount){
		GA.API.Business.NewEvent(EventName, "USD", amount);
	}

}
