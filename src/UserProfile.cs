using System.IO;

/// <summary>
/// A player's profile: its name, and the save of its state variables in the profiles folder.
/// </summary>
public class UserProfile
{
	public const string kSaveExtension = ".sav";

	private string m_name;

	public UserProfile(string name)
	{
		m_name = name;
	}

	public string Name
	{
		get
		{
			return m_name;
		}
	}

	public string SavePath
	{
		get
		{
			return ProfileManager.ProfilesPath + m_name + kSaveExtension;
		}
	}

	// The save can't be read as state variables.
	public bool Corrupted
	{
		get
		{
			return !StateManager.Readable(File.ReadAllLines(SavePath));
		}
	}

	public void Save()
	{
		File.WriteAllLines(SavePath, StateManager.GetStateArray());
	}

	public void Delete()
	{
		File.Delete(SavePath);
		ProfileManager.Remove(this);
	}
}
