using UnityEngine;

/// <summary>
/// Asks the player to rate the game, unless it is rated already. The menu that it hides comes back
/// when it closes.
/// </summary>
public class RatingTeaser : MonoBehaviour
{
	public const string kTeaserKey = "Enjoying the game? Please take a moment to rate it.";
	public const string kRateKey = "Rate";
	public const string kNotNowKey = "Not now";

	private static bool s_showing = false;
	private static SystemGUIMode s_hiddenMode;

	public static bool ShowTeaser()
	{
		if(BFGLib.AlreadyRated)
		{
			return false;
		}
		s_hiddenMode = SystemGUI.GetCurrentMode();
		s_showing = true;
		return true;
	}

	void OnGUI()
	{
		if(!s_showing)
		{
			return;
		}
		SystemGUI.StartFlexibleCenteredBox(400);
		GUILayout.Label(LocalText.Get(kTeaserKey));
		if(GUILayout.Button(LocalText.Get(kRateKey)))
		{
			BFGLib.RateGameImmediately();
			BFGLib.AlreadyRated = true;
			Close();
		}
		if(GUILayout.Button(LocalText.Get(kNotNowKey)))
		{
			Close();
		}
		SystemGUI.EndFlexibleCenteredBox();
	}

	private void Close()
	{
		s_showing = false;
		if(s_hiddenMode == SystemGUIMode.MAIN)
		{
			SystemGUI.StartMainMenu();
		}
		else if(s_hiddenMode == SystemGUIMode.INGAME)
		{
			SystemGUI.StartInGameMenu();
		}
	}
}
