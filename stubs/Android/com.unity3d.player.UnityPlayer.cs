/*
 * Stand-in for the Android player class (not the real one): currentActivity is a plain activity
 * that prints the ad calls made on it (no real ads), and UnitySendMessage delivers a message to a
 * scene object by name, as the Java side does.
 */
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly Activity currentActivity = new Activity();

		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) {
				EngineHost.Print("[Activity] message " + methodName + "(\"" + message + "\") to " + objectName + " dropped: no such object");
				return;
			}
			go.SendMessage(methodName, message);
		}
	}

	/// <summary>The game's activity, with the ad calls the game makes on it.</summary>
	public class Activity
	{
		public void setKeyword(string keyword) { EngineHost.Print("[Activity] ad keyword " + keyword); }
		public void setUserGender(string gender) { EngineHost.Print("[Activity] ad user gender " + gender); }
		public void setUserBirthdayStr(string birthday) { EngineHost.Print("[Activity] ad user birthday " + birthday); }
		public void setUserPostcode(string postcode) { EngineHost.Print("[Activity] ad user postcode " + postcode); }

		public void addBannerAd(string publisherId, string placementId, string size, string location)
		{
			EngineHost.Print("[Activity] banner ad added: publisher " + publisherId + ", placement " + placementId + ", size " + size + ", " + location);
		}

		public void addInterstitialAd(string publisherId, string placementId, string size)
		{
			EngineHost.Print("[Activity] interstitial ad added: publisher " + publisherId + ", placement " + placementId + ", size " + size);
		}

		public void showInterstitialAd() { EngineHost.Print("[Activity] interstitial ad shown"); }
		public void DestroyBanner() { EngineHost.Print("[Activity] banner ad destroyed"); }
	}
}
