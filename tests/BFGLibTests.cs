/*
 * Checks that BFGLib passes calls on to the Java side and the Etcetera plug-in, that exit-to-title
 * depends on the lockout and on which menu is open, and that settings fall back to defaults when
 * their resource is missing. Each fact asserts only on the console text captured while its
 * commands ran.
 */
using System.IO;
using UnityEngine;
using Xunit;

// BFGLib through the stand-in Java side and Etcetera plug-in, and its settings.
public class BFGLibTests
{
	[Fact]
	public void CallsReachTheJavaSideAndAdsDoNotRepeat()
	{
		Play.Title();
		// The title already shows the banner, so the first ShowAds prints nothing. The second
		// prints nothing because DisableAds is set, so "shows" never appears.
		string log = Play.Capture(delegate
		{
			BFGLib.FlurryEvent("Won");
			BFGLib.ShowAds();
			BFGLib.HideAds();
			BFGLib.DisableAds = true;
			BFGLib.ShowAds();
			BFGLib.DisableAds = false;
			BFGLib.RateGameImmediately();
			BFGLib.RatingOpportunity();
		});
		Play.Run("click Not now");
		Assert.Contains("analytics event 'Won'", log);
		Assert.DoesNotContain("shows", log);
		Assert.Contains("the ad banner hides", log);
		Assert.Contains("the store's rating page opens", log);
		Assert.Contains("rating opportunity", log);
	}

	[Fact]
	public void ExitToTitleOnlyWithNoMenuOrTheInGameMenu()
	{
		Play.Title();
		Assert.DoesNotContain("Loading level", Play.Run("send \" SystemGUI\" ExitToTitleIfPossible", "wait 2"));
		Play.Run("click Play", "wait 2");
		// The lockout is released before asserting, so a failing assert cannot leave later facts
		// locked out.
		SkippableLockout.Add();
		string locked = Play.Run("send \" SystemGUI\" ExitToTitleIfPossible", "wait 2");
		SkippableLockout.Subtract();
		Assert.DoesNotContain("Loading level", locked);
		Book.Open = true;
		Assert.Contains("Loading level Title", Play.Run("send \" SystemGUI\" ExitToTitleIfPossible", "wait 2"));
		Assert.False(Book.Open);
		// With the chosen profile deleted, the title that the in-game menu exits to shows the list.
		ProfileManager.CreateProfile("Bob");
		string shown = Play.Run("click Not you?", "wait 1", "show");
		// The control right after Ann's button deletes her. The menu command then opens the
		// in-game menu with no profile chosen.
		Play.Run("click " + (Play.Number(shown, "Ann") + 1), "wait 1", "click Yes, delete", "wait 1", "menu", "wait 1");
		Assert.Contains("Button \"Bob\"", Play.Run("send \" SystemGUI\" ExitToTitleIfPossible", "wait 2", "show"));
	}

	[Fact]
	public void MailNeedsMailSetUpAndWebPagesOpen()
	{
		string log = Play.Title("click More", "wait 1", "click Tell a Friend", "click Privacy Policy");
		Assert.Contains("Etcetera: mail composer", log);
		Assert.Contains("Etcetera: web page", log);
		// With mail unavailable, the newsletter request must fall back to an alert. The flag is
		// restored before asserting.
		EtceteraBinding.m_emailAvailable = false;
		log = Play.Capture(BFGLib.SendNewsletterRequest);
		EtceteraBinding.m_emailAvailable = true;
		Assert.Contains("Etcetera: alert", log);
		BFGLib.NewsletterSent = true;
		Assert.DoesNotContain("Getting bool", Play.Capture(delegate { Assert.True(BFGLib.NewsletterSent); }));
		Play.Run("click Back");
	}

	[Fact]
	public void SettingsComeFromResourcesElseDefaults()
	{
		Play.Title();
		Assert.True(BFGLibSettings.EnableBFGLib);
		Assert.Equal("https://support.example.com/", BFGLibSettings.SupportUrl);
		Application.dataPath = Play.Folder;
		Engine.Reset();
		Assert.Contains("Could not find BFGLibSettings", Play.Capture(delegate { Assert.False(BFGLibSettings.EnableBFGLib); }));
		Assert.Null(BFGLibSettings.SupportUrl);
	}
}
