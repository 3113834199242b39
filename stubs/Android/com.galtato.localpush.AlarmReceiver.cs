/*
 * Stand-in for the Java side of the local push plugin (not the real plugin): no notification is
 * posted; scheduling and removing an alarm are printed.
 */
using UnityEngine;

namespace com.galtato.localpush
{
	public class AlarmReceiver
	{
		public AlarmReceiver() { }

		public static void startAlarm(string name, string title, string label, int secondsFromNow, int requestCode)
		{
			EngineHost.Print("[Alarm] scheduled #" + requestCode + " in " + secondsFromNow + " s: " + title + " - " + label + " (" + name + ")");
		}

		public static void RemoveAlarm(int requestCode)
		{
			EngineHost.Print("[Alarm] removed #" + requestCode);
		}
	}
}
