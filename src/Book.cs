using UnityEngine;

/// <summary>
/// The player's journal, shown over the scene while open.
/// </summary>
public class Book
{
	private static bool s_open = false;

	public static bool Open
	{
		get
		{
			return s_open;
		}
		set
		{
			if(value != s_open)
			{
				Debug.Log(value ? "The book opens" : "The book closes");
			}
			s_open = value;
		}
	}

	public static void ResetAndHide()
	{
		Open = false;
	}
}
