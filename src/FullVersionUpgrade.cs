/// <summary>
/// The pay-wall scene that offers the full version, and the scene it goes on to.
/// </summary>
public class FullVersionUpgrade
{
	public const string PayWallSceneName = "FullVersionUpgrade";

	public static string NextSceneName { get; set; }

	public static string TitleSceneName
	{
		get
		{
			return SystemGUI.GetTitleSceneName();
		}
	}
}
