// Stand-in for EventHitBuilder and the hit sender (Google Analytics v4 plugin): no analytics service here, each hit is a line on standard output.
using UnityEngine;

/// <summary>
/// One event hit: category, action and value, set in a chain.
/// </summary>
public class EventHitBuilder
{
	internal string category, action;
	internal long value;

	public EventHitBuilder SetEventCategory(string pEventCategory)
	{
		category = pEventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string pEventAction)
	{
		action = pEventAction;
		return this;
	}

	public EventHitBuilder SetEventValue(long pEventValue)
	{
		value = pEventValue;
		return this;
	}
}

/// <summary>
/// Sends hits: each is logged as one line.
/// </summary>
public static class GoogleAnalyticsTracker
{
	public static void LogScreen(string pScreenName)
	{
		Debug.Log("analytics: screen " + pScreenName);
	}

	public static void LogEvent(EventHitBuilder pBuilder)
	{
		Debug.Log("analytics: event " + pBuilder.category + " " + pBuilder.action + " " + pBuilder.value);
	}
}
