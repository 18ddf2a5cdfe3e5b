using System.IO;

/// <summary>
/// Keeps the volumes in settings.txt in the data folder, one a line; all are full until saved.
/// </summary>
public class GameSettings
{
	protected const string kSettingsFile = "settings.txt";

	public static void SaveSettings()
	{
		File.WriteAllLines(Paths.GameAppDataPath + kSettingsFile, new string[] { AudioManager.BGMVolume.ToString(),
			AudioManager.VoiceVolume.ToString(), AudioManager.SFXVolume.ToString(), AudioManager.AmbVolume.ToString() });
	}

	public static void LoadSettings()
	{
		string path = Paths.GameAppDataPath + kSettingsFile;
		string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[] { "1", "1", "1", "1" };
		AudioManager.BGMVolume = float.Parse(lines[0]);
		AudioManager.VoiceVolume = float.Parse(lines[1]);
		AudioManager.SFXVolume = float.Parse(lines[2]);
		AudioManager.AmbVolume = float.Parse(lines[3]);
	}
}
