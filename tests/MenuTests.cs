/*
 * Walks the title and in-game menus through Play: creating, choosing and deleting profiles, the
 * gates on Play, options, side scenes, ZEM scores, Escape, ads and the rating teaser. One fact
 * runs the built example in separate processes, so the chosen profile has to carry over between
 * two starts on one data folder.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The title and in-game menus (SystemGUI), as the example joins them.
public class MenuTests
{
	[Fact]
	public void NewProfileNeedsAFreeName()
	{
		Assert.Contains("Label \"What is your Name?\"", Play.Boot("show"));
		Assert.Contains("Label \"Please choose a different name.\"", Play.Run("enter", "wait 0.1", "show"));
		Assert.Contains("Label \"Ann\"", Play.Run("type Ann", "enter", "wait 1", "show"));
		Assert.Equal("Ann", File.ReadAllText(ProfileManager.ProfilesPath + "last.txt"));
		Assert.Contains("different name", Play.Run("click Not you?", "wait 1", "click New Profile", "wait 1", "type Ann", "enter", "wait 0.1", "show"));
		// A slash in the name is refused just like a taken name, and neither attempt adds a
		// profile.
		Assert.Contains("different name", Play.Run("type a/b", "enter", "wait 0.1", "show"));
		Assert.Single(ProfileManager.Profiles);
	}

	[Fact]
	public void ChosenProfileIsWelcomedAtTheNextStart()
	{
		Play.Boot();
		// Ann is chosen last, so the next start must welcome Ann even though Bob was created after
		// her.
		string first = Example("type Ann", "enter", "wait 1", "click Not you?", "wait 1", "click New Profile", "wait 1",
			"type Bob", "enter", "wait 1", "click Not you?", "wait 1", "show", "click Ann", "wait 1");
		Assert.Contains("Button \"Bob\"", first);
		string next = Example("show");
		Assert.Contains("Label \"Ann\"", next);
		Assert.DoesNotContain("Bob", next);
	}

	[Fact]
	public void ProfileIsDeletedOnlyAfterItsConfirmation()
	{
		string shown = Play.Title("click Not you?", "wait 1", "show");
		// The control right after Ann's name is her delete button.
		string delete = "click " + (Play.Number(shown, "Ann") + 1);
		Play.Run(delete, "wait 1", "click No, don't delete", "wait 1");
		Assert.Single(ProfileManager.Profiles);
		// Deleting the only profile returns to the name prompt and removes Ann.sav.
		Assert.Contains("What is your Name?", Play.Run(delete, "wait 1", "click Yes, delete", "wait 1", "show"));
		Assert.Empty(ProfileManager.Profiles);
		Assert.False(File.Exists(ProfileManager.ProfilesPath + "Ann.sav"));
	}

	[Fact]
	public void PlayGoesToTheStartSceneThenTheSavedLocation()
	{
		Assert.Contains("Loading level Ascent_NewGame", Play.Title("click Play", "wait 2"));
		StateManager.Set("profile_currentLocation", "Ascent_Island");
		// Restart keeps the data folder, so the saved location loads instead of the start scene.
		Assert.Contains("Loading level Ascent_Island", Play.Restart("click Play", "wait 2"));
	}

	[Fact]
	public void PlayStopsAtAPassedDemoOrACorruptProfile()
	{
		Play.Title("click Play", "wait 2");
		StateManager.Set("Visited_Sun_Main", true);
		// Having Visited_Sun_Main set goes past the demo, so Play shows the notice instead of
		// loading.
		string shown = Play.Run("menu", "wait 1", "click Exit to Title", "wait 2", "click Play", "wait 1", "show");
		Assert.Contains("beyond the content available in this demo", shown);
		// Setting the full-version option's value to true by reflection lifts the demo limit.
		Engine.SetField(GameObject.Find(" SystemGUI").GetComponent<SystemGUI>().m_isFullVersionOption, "m_value", "true");
		Assert.Contains("Loading level Ascent_NewGame", Play.Run("click Ok", "wait 1", "click Play", "wait 2"));
		Play.Run("menu", "wait 1", "click Exit to Title", "wait 2");
		File.WriteAllText(ProfileManager.ProfilesPath + "Ann.sav", "not a state variable");
		ProfileManager.CreateProfile("Bob");
		// A profile whose save does not parse is reported and dropped, leaving only Bob.
		Assert.Contains("profiles are corrupted", Play.Run("click Play", "wait 1", "show"));
		Assert.Equal("Bob", Assert.Single(ProfileManager.Profiles).Name);
		// The dropped profile is no longer chosen, so there is nothing to cancel back to.
		Assert.DoesNotContain("Cancel", Play.Run("click Ok", "wait 1", "show"));
	}

	[Fact]
	public void SpecialContentShowsTheBonusText()
	{
		Assert.Contains("Collector's Edition Exclusive Content", Play.Title("click Special Content", "wait 1", "show"));
		Assert.Contains("Button \"Play\"", Play.Run("click Ok", "wait 1", "show"));
	}

	[Fact]
	public void OptionsPlayTestSoundsAndSaveTheVolumes()
	{
		string shown = Play.Title("click Options", "wait 1", "show");
		Assert.Contains("Label \"Game\\n(Android r1)\"", shown);
		// The control after the Voice Volume label is its value field.
		string voice = "set " + (Play.Number(shown, "Voice Volume") + 1) + " ";
		Assert.Contains("Sound Hello plays", Play.Run(voice + "0.5"));
		Assert.Contains("web view 'Support' https://support.example.com/", Play.Run("click Support"));
		Play.Run("click Ok", "wait 1", "click Options", "wait 1", voice + "0.25");
		// The 0.25 change is never confirmed with Ok, so after a restart the saved volume is still
		// 0.5.
		Play.Restart();
		Assert.Equal(0.5f, AudioManager.VoiceVolume);
	}

	[Fact]
	public void CreditsReturnToTheTitle()
	{
		Assert.Contains("Loading level Credits", Play.Title("click Credits", "wait 2"));
		Assert.Equal(Scenes.kTitle, Credits.OverrideReturnToScene);
	}

	[Fact]
	public void FullVersionOpensThePayWall()
	{
		Assert.Contains("Loading level FullVersionUpgrade", Play.Title("click Full Version", "wait 2"));
		Assert.Equal(Scenes.kTitle, FullVersionUpgrade.NextSceneName);
	}

	[Fact]
	public void ZemShowsTopScoresTrophiesAndPlayOnlyWithAScore()
	{
		Play.Boot();
		// Scores are written with Bob first, and before any profile exists.
		File.WriteAllLines(Play.Folder + "/ZemHighScores.txt", new string[] { "Bob\t200", "Ann\t6000" });
		string shown = Play.Run(Play.kMakeAnn) + Play.Run("show");
		// Ann's 6000 must be listed before Bob's 200 although the file has Bob first, and the
		// third rank shows --- for no entry.
		Assert.Matches("Label \"Ann\"\n.*Label \"6000\"\n.*Label \"#2\"\n.*Label \"Bob\"\n.*Label \"200\"\n.*Label \"#3\"\n.*Label \"---\"", shown);
		Assert.Matches("Image \"Trophy1\"\n.*Image \"Trophy2\"\n.*Image \"Slot\"", shown);
		Assert.Contains("Loading level CE_ZemTheGame", Play.Run("click Play ZEM", "wait 2"));
		Assert.True(ZemManager.m_enteredFromTitle);
		Play.Run("menu", "wait 1", "click Exit to Title", "wait 2", "click Not you?", "wait 1", "click New Profile", "wait 1");
		// Cy has no score in the file, so the ZEM button is not offered.
		Assert.DoesNotContain("Play ZEM", Play.Run("type Cy", "enter", "wait 1", "show"));
	}

	[Fact]
	public void InGameMenuResumesOpensOptionsAndExitsToTitle()
	{
		Play.Title("click Play", "wait 2");
		Assert.DoesNotContain("Button", Play.Run("menu", "wait 1", "click Resume Game", "wait 1", "show"));
		Assert.Contains("Resume Game", Play.Run("menu", "wait 1", "click Options", "wait 1", "click Ok", "wait 1", "show"));
		Book.Open = true;
		HintStatus.Fullness = 0.2f;
		Assert.Contains("Loading level Title", Play.Run("click Exit to Title", "wait 2"));
		Assert.False(Book.Open);
		// Exiting to the title closes the book and refills the hint meter to 1.
		Assert.Equal(1, HintStatus.Fullness);
	}

	[Fact]
	public void EscapeGoesBackUnlessLockedOut()
	{
		Assert.Contains("Button \"Play\"", Play.Title("click Not you?", "wait 1", "key Escape", "wait 1", "show"));
		SkippableLockout.Add();
		// Under the lockout, Escape is ignored and the profile list stays up.
		string shown = Play.Run("click Not you?", "wait 1", "key Escape", "wait 1", "show");
		SkippableLockout.Subtract();
		Assert.Contains("Choose a Profile", shown);
	}

	[Fact]
	public void AdsShowOnlyOnTheMainMenu()
	{
		Assert.Contains("the ad banner shows", Play.Boot(Play.kMakeAnn));
		Assert.Contains("the ad banner hides", Play.Run("click Options", "wait 1"));
		Assert.Contains("the ad banner shows", Play.Run("click Ok", "wait 1"));
	}

	[Fact]
	public void RatingTeaserHidesTheMenuUntilItCloses()
	{
		string shown = Play.Title("send \" SystemGUI\" RatingOpportunity", "wait 1", "show");
		Assert.Contains("Button \"Rate\"", shown);
		Assert.DoesNotContain("Play", shown);
		Assert.Contains("the store's rating page opens", Play.Run("click Rate"));
		BFGLib.AlreadyRated = false;
		// Even with AlreadyRated cleared, this ShowRatingTeaser must leave the main menu up and
		// show no Rate button.
		shown = Play.Run("wait 1", "send \" SystemGUI\" ShowRatingTeaser", "wait 1", "show");
		Assert.Contains("Button \"Play\"", shown);
		Assert.DoesNotContain("Rate", shown);
	}

	// Runs the example program itself on the test's data folder.
	private static string Example(params string[] commands)
	{
		// Runs the built program with dotnet, passing the data folder as its only argument.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location + " " + Play.Folder);
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		Process example = Process.Start(start);
		// The leading wait 2 lets the boot finish before the commands run, as Restart does.
		example.StandardInput.Write("wait 2\n" + string.Join("\n", commands) + "\n");
		example.StandardInput.Close();
		// Closing input ends the command stream. Output is read to its end before WaitForExit, so
		// a full pipe cannot block the child.
		string log = example.StandardOutput.ReadToEnd();
		example.WaitForExit();
		return log;
	}
}
