// Stand-in for the Android build's Java class com.torreno.primate.ForcedKeyboardManager, the forced
// on-screen keyboard. The host types in the device's place; Done sends the text back by
// UnitySendMessage, here GameObject.SendMessage.
using UnityEngine;

namespace com.torreno.primate
{
	public class ForcedKeyboardManager
	{
		private static int s_maxChars;
		private static string s_objectName;
		private static string s_methodName;
		private static string s_text = string.Empty;
		private static bool s_open;

		public static void Start(int maxChars, string objectName, string methodName)
		{
			s_maxChars = maxChars;
			s_objectName = objectName;
			s_methodName = methodName;
		}

		public static void NewEntry()
		{
			s_text = string.Empty;
			s_open = true;
			Debug.Log("Keyboard: opens for a new entry");
		}

		public static void DismissEntry()
		{
			s_open = false;
			Debug.Log("Keyboard: closes");
		}

		public static string GetText()
		{
			return s_text;
		}

		// The host's typing, kept up to maxChars while an entry is open.
		public static void TypeText(string text)
		{
			if(!s_open)
			{
				Debug.Log("Keyboard: not open");
				return;
			}
			s_text += text;
			s_text = s_text.Substring(0, System.Math.Min(s_text.Length, s_maxChars));
		}

		public static void Done()
		{
			if(!s_open)
			{
				Debug.Log("Keyboard: not open");
				return;
			}
			s_open = false;
			GameObject.Find(s_objectName).SendMessage(s_methodName, s_text);
		}
	}
}
