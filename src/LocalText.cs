using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's text in the player's language, from LocalText.txt in the data folder: a key, a tab and
/// its translation on each line. A key with no translation is shown as it is.
/// </summary>
public class LocalText
{
	protected const string kTextFile = "LocalText.txt";

	private static Dictionary<string, string> s_texts;

	public static string Get(string key)
	{
		if(s_texts == null)
		{
			s_texts = new Dictionary<string, string>();
			string path = Paths.GameAppDataPath + kTextFile;
			if(File.Exists(path))
			{
				foreach(string line in File.ReadAllLines(path))
				{
					string[] parts = line.Split('\t');
					s_texts[parts[0]] = parts[1];
				}
			}
		}
		string text;
		return s_texts.TryGetValue(key, out text) ? text : key;
	}

	// The file is read again at the next Get.
	public static void RequestReload()
	{
		s_texts = null;
	}
}
