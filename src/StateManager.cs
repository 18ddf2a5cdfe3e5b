/*
 * Holds every state variable in one dictionary of boxed values keyed by name, and a value's type
 * is its runtime type. Each Set stores the value and then saves the current profile, if there is
 * one. Get falls back to a default when the name is missing or holds another type. GetStateArray
 * writes the variables as tab-separated lines. LoadStateArray replaces the dictionary with what
 * Read parses from such lines, and Readable tries that parse without keeping the result.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The current profile's state variables by name, each a bool, an int or a string. Each change is
/// saved to the current profile at once.
/// </summary>
public class StateManager
{
	protected const char kSeparator = '\t';

	private static Dictionary<string, object> s_vars = new Dictionary<string, object>();
	private static bool s_loaded = false;

	public static bool Loaded
	{
		get
		{
			return s_loaded;
		}
	}

	public static bool GetBool(string name)
	{
		return Get(name, false);
	}

	public static int GetInt(string name)
	{
		return Get(name, 0);
	}

	public static string GetString(string name)
	{
		return Get(name, string.Empty);
	}

	public static void Set(string name, bool value)
	{
		SetValue(name, value);
	}

	public static void Set(string name, int value)
	{
		SetValue(name, value);
	}

	public static void Set(string name, string value)
	{
		SetValue(name, value);
	}

	public static string[] GetBoolKeys()
	{
		return GetKeys(typeof(bool));
	}

	public static string[] GetIntKeys()
	{
		return GetKeys(typeof(int));
	}

	public static string[] GetStringKeys()
	{
		return GetKeys(typeof(string));
	}

	/// <summary>
	/// The variables as lines of type, name and value, tab-separated: a profile's save and a dump.
	/// </summary>
	public static string[] GetStateArray()
	{
		List<string> lines = new List<string>();
		foreach(KeyValuePair<string, object> pair in s_vars)
		{
			// Any value that is not a bool or an int is written as String.
			StateVarType type = pair.Value is bool ? StateVarType.Bool : (pair.Value is int ? StateVarType.Int : StateVarType.String);
			// A bool writes as True or False, which bool.Parse reads back, so a line runs like
			// Bool, tab, done, tab, True.
			lines.Add(type.ToString() + kSeparator + pair.Key + kSeparator + pair.Value);
		}
		return lines.ToArray();
	}

	public static void LoadStateArray(string[] lines)
	{
		// This replaces rather than merges, so variables missing from the save are gone
		// afterwards.
		s_vars = Read(lines);
		s_loaded = true;
	}

	public static bool Readable(string[] lines)
	{
		try
		{
			Read(lines);
			return true;
		}
		catch(Exception)
		{
			return false;
		}
	}

	// Throws on a line that isn't a variable.
	private static Dictionary<string, object> Read(string[] lines)
	{
		Dictionary<string, object> vars = new Dictionary<string, object>();
		foreach(string line in lines)
		{
			// Splitting into at most three parts keeps tabs inside a string value: String, tab,
			// note, tab, a, tab, b stores the value a, tab, b under note.
			string[] parts = line.Split(new char[] { kSeparator }, 3);
			switch((StateVarType)Enum.Parse(typeof(StateVarType), parts[0]))
			{
			case StateVarType.Bool:
				vars[parts[1]] = bool.Parse(parts[2]);
				break;
			case StateVarType.Int:
				vars[parts[1]] = int.Parse(parts[2]);
				break;
			default:
				vars[parts[1]] = parts[2];
				break;
			}
		}
		return vars;
	}

	private static T Get<T>(string name, T unset)
	{
		object value;
		// A name set as an int and read with GetBool gives false, not an error.
		return (s_vars.TryGetValue(name, out value) && value is T) ? (T)value : unset;
	}

	private static void SetValue(string name, object value)
	{
		s_vars[name] = value;
		if(ProfileManager.CurrentProfile != null)
		{
			ProfileManager.CurrentProfile.Save();
		}
	}

	private static string[] GetKeys(Type type)
	{
		List<string> keys = new List<string>();
		foreach(KeyValuePair<string, object> pair in s_vars)
		{
			// Only an exact runtime type matches, so each key falls into exactly one of the three
			// lists.
			if(pair.Value.GetType() == type)
			{
				keys.Add(pair.Key);
			}
		}
		return keys.ToArray();
	}
}
