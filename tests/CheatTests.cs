/*
 * Drives the typed cheat code, the three-finger gesture and each page of the cheat panel through
 * Play, asserting on captured output and on the game state the panel edits. Several facts find a
 * control by its offset from a label's number in a show, so they depend on the order of the
 * panel's controls.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The cheat code and panel (Cheats), as the example joins them.
public class CheatTests
{
	[Fact]
	public void TypedCheatEnablesTheCheatKeys()
	{
		Play.Title("click Play", "wait 2");
		// The stray X breaks the sequence, so only the second, unbroken CHEAT enables the keys.
		Assert.DoesNotContain("Cheats Enabled", Play.Run("key C", "key H", "key X", "key E", "key A", "key T"));
		Assert.Contains("Cheats Enabled", Play.Run("key C", "key H", "key E", "key A", "key T"));
		Assert.Contains("Refilling Hint Meter", Play.Run("key Alpha2"));
		Assert.Contains("Close Panel", Play.Run("key BackQuote", "show"));
		Assert.DoesNotContain("Close Panel", Play.Run("key BackQuote", "show"));
		// Alpha1 acts per node: it finds an object in the hidden-object node and places an item in
		// the details node.
		Node.LoadNode("Ascent_HiddenObjects");
		Assert.Contains("Found Shell", Play.Run("wait 2", "key Alpha1"));
		Node.LoadNode("Ascent_Details");
		Assert.Contains("Placed Lens", Play.Run("wait 2", "key Alpha1"));
	}

	[Fact]
	public void HalfTurnOfThreeFingersOpensThePanel()
	{
		Cheats.m_cheatsEnabled = false;
		// The second frame lines the fingers up instead of turning them half round, so the panel
		// must stay shut.
		Play.Title("touch 100,100 100,300 400,200", "touch 400,100 400,300 400,500", "touch");
		Assert.False(Cheats.m_showCheatPanel);
		Play.Run(Play.kGesture);
		Assert.True(Cheats.m_showCheatPanel && SkippableLockout.Active());
		Assert.False(Cheats.m_cheatsEnabled);
		// A second gesture while the panel is open must not take another lock, because a single
		// Close Panel has to clear the lockout.
		Play.Run(Play.kGesture);
		Play.Run("click Close Panel");
		Assert.False(SkippableLockout.Active());
	}

	[Fact]
	public void PanelFindsObjectsAndFillsTheHintMeter()
	{
		Play.Title("click Play", "wait 2");
		Node.LoadNode("Ascent_HiddenObjects");
		Play.Run("wait 2");
		Play.Run(Play.kGesture);
		string log = Play.Run("click Get all hidden objects", "click Get all hidden objects");
		Assert.Contains("Found Feather", log);
		// Two pieces means Shell was found once, so the second click finds nothing new.
		Assert.Equal(2, log.Split("Found Shell").Length);
		new GameObject("Lock").AddComponent<Puzzle>();
		HintStatus.Fullness = 0;
		Assert.Contains("Solved Lock", Play.Run("click Refill hint meter"));
		Assert.Equal(1, HintStatus.Fullness);
		// With Keep hint meter full on, a drained meter is back at 1 within 0.1 s. The second
		// click turns it off before the panel closes.
		Play.Run("click Keep hint meter full");
		HintStatus.Fullness = 0;
		Play.Run("wait 0.1", "click Keep hint meter full", "click Close Panel");
		Assert.Equal(1, HintStatus.Fullness);
	}

	[Fact]
	public void StateEditorEditsEachTypeSortedAndFiltered()
	{
		Play.Title("click Play", "wait 2");
		StateManager.Set("Gems", 3);
		StateManager.Set("Ascent_Dolphin_GotMedallion", false);
		Play.Run(Play.kGesture);
		string shown = Play.Run("click State Editor", "show");
		// Names must come sorted: the medallion variable, then Gems, then profile_currentLocation,
		// each followed by one control.
		Assert.Matches("\"Ascent_Dolphin_GotMedallion\"\n.*\n.*\"Gems\"\n.*\n.*\"profile_currentLocation\"", shown);
		int gems = Play.Number(shown, "Gems") + 1;
		// gems is the Gems value field and gems - 2 is the medallion's toggle. Text that is not a
		// number must leave Gems at 3.
		Play.Run("click " + (gems - 2), "set " + gems + " lots");
		Assert.True(StateManager.GetBool("Ascent_Dolphin_GotMedallion"));
		Assert.Equal(3, StateManager.GetInt("Gems"));
		Play.Run("set " + gems + " 7", "set " + (gems + 2) + " Ascent_Island");
		Assert.Equal(7, StateManager.GetInt("Gems"));
		Assert.Equal("Ascent_Island", StateManager.GetString("profile_currentLocation"));
		// Number(shown, "") picks the first control with empty text as the filter. GEMS must match
		// Gems regardless of case.
		Assert.Contains("2 filtered variables", Play.Run("set " + Play.Number(shown, "") + " GEMS", "show", "click Close Panel"));
	}

	[Fact]
	public void StateLoaderSavesLoadsWithTeleportAndDeletes()
	{
		Play.Title("click Play", "wait 2");
		Play.Run(Play.kGesture);
		string shown = Play.Run("click State Loader", "show");
		// The field just before Save takes the dump name, and it shows SAVED afterwards.
		Assert.Contains("TextField \"SAVED\"", Play.Run("set " + (Play.Number(shown, "Save") - 1) + " mine", "click Save", "show"));
		Assert.True(File.Exists(Play.Folder + "/mine.dmp"));
		StateManager.Set("profile_currentLocation", "Ascent_Island");
		// Loading the dump restores the location it saved, not the island set after saving.
		Assert.Contains("Loading level Ascent_NewGame", Play.Run("click mine.dmp", "wait 2"));
		Assert.DoesNotContain("Button \"mine.dmp\"", Play.Run("click Del", "show", "click Close Panel"));
		Assert.False(File.Exists(Play.Folder + "/mine.dmp"));
	}

	[Fact]
	public void TeleporterLoadsTheNamedNode()
	{
		Play.Title("click Play", "wait 2");
		Play.Run(Play.kGesture);
		string shown = Play.Run("click Teleporter", "show");
		Assert.Contains("Loading level Ascent_Island", Play.Run("set " + (Play.Number(shown, "Load Node") - 1) + " Ascent_Island", "click Load Node", "wait 2", "click Close Panel"));
		Assert.Equal("Ascent_Island", StateManager.GetString("profile_currentLocation"));
	}

	[Fact]
	public void DagMasterColoursFiltersAndCompletesChallenges()
	{
		Play.Title("click Play", "wait 2");
		Play.Run(Play.kGesture);
		string shown = Play.Run("click DAGMaster", "show");
		Assert.Contains("\"Dolphin Medallion\" RGBA(1.000, 1.000, 0.000, 1.000)", shown);
		Assert.Contains("Button \"Sun Temple\"\n", shown);
		Assert.Contains("1 filtered challenges", Play.Run("click HERE", "show"));
		int location = Play.Number(shown, "Location Filter") + 1;
		// location is the Location Filter field and location - 2 is the field before its label.
		// Clearing the first and typing sun into the second leaves one challenge.
		Assert.Contains("1 filtered challenges", Play.Run("set " + location + " ", "set " + (location - 2) + " sun", "show"));
		Play.Run("set " + (location - 2) + " ", "click Sun Temple");
		Assert.True(StateManager.GetBool("Ascent_Dolphin_GotMedallion"));
		// The first click sets the medallion variable but not Visited_Sun_Main. Only the second
		// click turns Sun Temple green.
		Assert.False(StateManager.GetBool("Visited_Sun_Main"));
		Assert.Contains("\"Sun Temple\" RGBA(0.000, 1.000, 0.000, 1.000)", Play.Run("click Sun Temple", "show"));
		// A challenge with no variables passes an empty variable filter.
		ChallengeNode ending = ScriptableObject.CreateInstance<ChallengeNode>();
		ending.name = "Ending";
		Engine.SetField(ending, "m_vars", string.Empty);
		ChallengeGraph.Root.Children.Add(ending);
		shown = Play.Run("show", "click Close Panel");
		// The node is removed before asserting, so a failure cannot leave it in the shared graph.
		ChallengeGraph.Root.Children.Remove(ending);
		Assert.Contains("Button \"Ending\"", shown);
	}

	[Fact]
	public void ReloadTranslationsReadsTheChangedFile()
	{
		Play.Title(Play.kGesture);
		File.WriteAllText(Play.Folder + "/LocalText.txt", "Play\tJouer\n");
		Assert.Contains("Button \"Play\"", Play.Run("show"));
		Assert.Contains("Button \"Jouer\"", Play.Run("click Reload Translations", "show"));
		// The file is deleted and translations reloaded again, so later facts see untranslated
		// text.
		File.Delete(Play.Folder + "/LocalText.txt");
		Play.Run("click Reload Translations", "click Close Panel");
	}
}
