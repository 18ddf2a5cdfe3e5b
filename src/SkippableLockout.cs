/// <summary>
/// Counts what locks out skipping and the back key, such as the open cheat panel.
/// </summary>
public class SkippableLockout
{
	private static int s_count = 0;

	public static void Add()
	{
		s_count++;
	}

	public static void Subtract()
	{
		s_count--;
	}

	public static bool Active()
	{
		return s_count > 0;
	}
}
