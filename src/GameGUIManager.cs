/// <summary>
/// Whether the game's own GUI shows and takes input; the system menus read the back key only then.
/// </summary>
public class GameGUIManager
{
	public static bool Visible { get; set; } = true;

	public static bool Interactive { get; set; } = true;
}
