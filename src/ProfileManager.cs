using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The profiles saved in the data folder's Profiles folder, and the current one, whose state the
/// StateManager holds.
/// </summary>
public class ProfileManager
{
	protected const string kProfilesFolder = "Profiles";
	protected const string kLastProfileFile = "last.txt";

	private static List<UserProfile> s_profiles;
	// The folder that s_profiles was read from.
	private static string s_readFrom;
	private static UserProfile s_currentProfile;

	public static string ProfilesPath
	{
		get
		{
			return Paths.GameAppDataPath + kProfilesFolder + Path.DirectorySeparatorChar;
		}
	}

	public static UserProfile[] Profiles
	{
		get
		{
			return ReadProfiles().ToArray();
		}
	}

	public static UserProfile CurrentProfile
	{
		get
		{
			ReadProfiles();
			return s_currentProfile;
		}
	}

	/// <summary>
	/// Null for a name that can't be used: one taken, or one that can't name a file.
	/// </summary>
	public static UserProfile CreateProfile(string name)
	{
		if(Find(name) != null || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
		{
			return null;
		}
		UserProfile profile = new UserProfile(name);
		File.WriteAllLines(profile.SavePath, new string[0]);
		s_profiles.Add(profile);
		return profile;
	}

	// A save that can't be read is left as it is, for EnsureProfilesValid to drop.
	public static void SetCurrentProfile(UserProfile profile)
	{
		s_currentProfile = profile;
		string[] save = File.ReadAllLines(profile.SavePath);
		if(StateManager.Readable(save))
		{
			StateManager.LoadStateArray(save);
		}
	}

	public static void EnsureProfilesValid()
	{
		foreach(UserProfile profile in Profiles)
		{
			if(profile.Corrupted)
			{
				Debug.LogWarning("Dropping corrupted profile " + profile.Name);
				profile.Delete();
				SystemGUI.NotifyProfilesCorrupted = true;
			}
		}
	}

	public static void Remove(UserProfile profile)
	{
		s_profiles.Remove(profile);
		if(s_currentProfile == profile)
		{
			s_currentProfile = null;
		}
	}

	private static UserProfile Find(string name)
	{
		return ReadProfiles().Find(delegate(UserProfile profile) { return profile.Name == name; });
	}

	// Reads the profiles at first use in a data folder, and makes the one named in last.txt current.
	private static List<UserProfile> ReadProfiles()
	{
		if(s_readFrom != ProfilesPath)
		{
			s_readFrom = ProfilesPath;
			s_profiles = new List<UserProfile>();
			s_currentProfile = null;
			Directory.CreateDirectory(s_readFrom);
			string[] saves = Directory.GetFiles(s_readFrom, "*" + UserProfile.kSaveExtension);
			System.Array.Sort(saves);
			foreach(string save in saves)
			{
				s_profiles.Add(new UserProfile(Path.GetFileNameWithoutExtension(save)));
			}
			if(File.Exists(s_readFrom + kLastProfileFile))
			{
				UserProfile last = Find(File.ReadAllText(s_readFrom + kLastProfileFile));
				if(last != null)
				{
					SetCurrentProfile(last);
				}
			}
		}
		return s_profiles;
	}
}
