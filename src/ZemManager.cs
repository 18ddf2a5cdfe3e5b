/// <summary>
/// The ZEM game's scene; it reads how it was entered when it starts.
/// </summary>
public class ZemManager
{
	public static bool m_enteredFromTitle = false;
}
