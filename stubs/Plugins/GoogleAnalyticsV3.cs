/*
 * Stand-in for the analytics plugin (not the real plugin): nothing is sent anywhere; each hit the
 * game logs is printed as it would be sent.
 */
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title)
	{
		EngineHost.Print("[Analytics] screen " + title);
	}

	public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
	{
		EngineHost.Print("[Analytics] timing category=" + timingCategory + " interval=" + timingInterval + " name=" + timingName + " label=" + timingLabel);
	}
}
