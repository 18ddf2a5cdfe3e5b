// Stand-in for the Etcetera plug-in's native calls: it prints the alert, mail composer or web page
// that the device would show. Whether mail is set up is the host's setting.
using UnityEngine;

public class EtceteraBinding
{
	public static bool m_emailAvailable = true;

	public static bool isEmailAvailable()
	{
		return m_emailAvailable;
	}

	public static void showMailComposer(string toAddress, string subject, string body, bool isHTML)
	{
		Debug.Log("Etcetera: mail composer to '" + toAddress + "', subject '" + subject + "'");
	}

	public static void showAlertWithTitleMessageAndButton(string title, string message, string buttonTitle)
	{
		Debug.Log("Etcetera: alert '" + title + "': " + message + " [" + buttonTitle + "]");
	}

	public static void showWebPage(string url)
	{
		Debug.Log("Etcetera: web page " + url);
	}
}

public class EtceteraAndroid
{
	public static void showWebView(string title, string url)
	{
		Debug.Log("Etcetera: web view '" + title + "' " + url);
	}
}
