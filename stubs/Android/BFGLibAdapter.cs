// Stand-in for the Android build's Java class com.torreno.primate.BFGLibAdapter, the publisher's
// library: it prints what the device would do, and asks the game for its rating teaser through the
// callback, as UnitySendMessage does.
using UnityEngine;

namespace com.torreno.primate
{
	public class BFGLibAdapter
	{
		private static string s_objectName;
		private static string s_methodName;

		public static void setCallbackNames(string objectName, string methodName)
		{
			s_objectName = objectName;
			s_methodName = methodName;
		}

		public static void showAds()
		{
			Debug.Log("BFGLibAdapter: the ad banner shows");
		}

		public static void hideAds()
		{
			Debug.Log("BFGLibAdapter: the ad banner hides");
		}

		public static void flurryEvent(string eventName)
		{
			Debug.Log("BFGLibAdapter: analytics event '" + eventName + "'");
		}

		public static void rateGameImmediately()
		{
			Debug.Log("BFGLibAdapter: the store's rating page opens");
		}

		public static void ratingOpportunity()
		{
			Debug.Log("BFGLibAdapter: rating opportunity");
			GameObject.Find(s_objectName).SendMessage(s_methodName, string.Empty);
		}
	}
}
