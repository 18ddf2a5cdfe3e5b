using UnityEngine;
using System.IO;

public class Paths
{
	/// <summary>
	/// The game's data folder, ending with a separator.
	/// </summary>
	public static string GameAppDataPath
	{
		get
		{
			return Application.persistentDataPath + Path.DirectorySeparatorChar;
		}
	}
}
