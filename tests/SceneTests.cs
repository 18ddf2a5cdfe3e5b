/*
 * Boots the example and drives its start scene, checking asset copying, the tap held back by the
 * opening line, the white-out reward, the medallion win and the thaumometer's slide. Checks use
 * both captured output and the fields of scene objects.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The boot scene and the start scene's scripts, as the example builds them.
public class SceneTests
{
	[Fact]
	public void BootCopiesTheAssetsThenLoadsTheTitle()
	{
		string log = Play.Boot();
		// Copying must begin with versionInfo.bin and finish before the screen size is reported
		// and the title loads.
		Assert.Matches("Copied versionInfo.bin\n(.|\n)*Finished copying StreamingAssets\nScreen reported as 8.0\"x5.0\"\nLoading level Title", log);
		Assert.Contains("Copied Logo1.png", log);
		Assert.DoesNotContain("Logo2", log);
		Assert.Equal(File.ReadAllBytes(Application.dataPath + "/assets/Logo0.png"), File.ReadAllBytes(Play.Folder + "/Logo0.png"));
	}

	[Fact]
	public void TapAfterTheOpeningLineDrainsTheThaumometer()
	{
		// At 1.5 s the opening line is still up and a tap does nothing; a second later the tap
		// plays.
		string log = Play.Title("click Play", "wait 1.5", "tap Animal", "show");
		Assert.Contains("Nothing to tap at Animal", log);
		Assert.Contains("Label \"What a curious creature.\"", log);
		Assert.Contains("Animation plays on Animal", Play.Run("wait 1", "tap Animal"));
		Play.Run("wait 2");
		Sprite full = GameObject.Find("ThaumFull").GetComponent<Sprite>();
		Sprite empty = GameObject.Find("ThaumEmpty").GetComponent<Sprite>();
		// After one tap the gauge is a quarter drained: the full sprite loses its top 0.25 and the
		// empty one starts at 0.75.
		Assert.Equal(0.25f, full.m_topBorder, 0.02f);
		Assert.Equal(0.75f, full.m_shownRect.height, 0.02f);
		Assert.Equal(0.75f, empty.m_shownRect.y, 0.02f);
		Assert.Contains("Nothing to tap at Animal", Play.Run("tap Animal"));
	}

	[Fact]
	public void WhiteOutPlaysTheRewardAfterItsLine()
	{
		string log = Play.Title("click Play", "wait 2", "send WhiteOut Fire", "show", "wait 0.9");
		Assert.Contains("Label \"The light fades.\"", log);
		Assert.DoesNotContain("Animation", log);
		// The reward waits for its line: nothing has played by 0.9 s, and it is playing by 1.1 s.
		Assert.Contains("Animation plays on Reward", Play.Run("wait 0.2"));
	}

	[Fact]
	public void MedallionIsWonThenTheIslandLoads()
	{
		Play.Title("click Play", "wait 2", "tap Medallion", "wait 0.6");
		Assert.False(GameObject.Find("Medallion").renderer.enabled || GameObject.Find("HappyDolphin").renderer.enabled);
		Assert.Equal("You got the Medallion of Spring!", GameObject.Find("YouGotText").GetComponent<GUIText>().text);
		// The medallion variable is set only once the island loads.
		Assert.False(StateManager.GetBool("Ascent_Dolphin_GotMedallion"));
		Assert.Contains("Loading level Ascent_Island", Play.Run("wait 3"));
		Assert.True(StateManager.GetBool("Ascent_Dolphin_GotMedallion"));
	}

	[Fact]
	public void ThaumometerSlidesOutDrainsAndSlidesBack()
	{
		Play.Title("click Play", "wait 2", "send Thaumometer MakeThaumometerAnimate", "wait 0.5");
		Transform gauge = GameObject.Find("Thaumometer").transform;
		Assert.Equal(75, gauge.position.x, 5.0);
		Play.Run("wait 2");
		// The gauge is out to 75 at 0.5 s, out to 145 by 2.5 s with the gauge half drained, and
		// back at 0 three seconds later.
		Assert.Equal(145, gauge.position.x, 5.0);
		Assert.Equal(0.5f, GameObject.Find("ThaumFull").GetComponent<Sprite>().m_topBorder, 0.02f);
		Play.Run("wait 3");
		Assert.Equal(0, gauge.position.x, 5.0);
	}

	[Fact]
	public void BookstandOpensTheBookAndPandoraTauntsInTurn()
	{
		Play.Title("click Play", "wait 2", "send Bookstand StartAction");
		Assert.True(Book.Open);
		Assert.Contains("You will never find it.", Play.Run("send Pandora StartAction", "show"));
		Assert.Contains("Give up, little thief.", Play.Run("send Pandora StartAction", "show"));
		Assert.Contains("You will never find it.", Play.Run("send Pandora StartAction", "show"));
		// Closes the book so later facts start with it shut.
		Book.ResetAndHide();
	}
}
