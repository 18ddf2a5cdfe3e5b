/// <summary>
/// The credits scene; it returns to this scene when set, as when opened from the title.
/// </summary>
public class Credits
{
	public static string OverrideReturnToScene { get; set; }
}
