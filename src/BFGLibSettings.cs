/*
 * Serialized asset holding the library switch and a support URL, reached through a lazily loaded
 * static instance so other classes read settings without a scene reference.
 */
using UnityEngine;

// BFG Library
public class BFGLibSettings : ScriptableObject
{
	public const string kBFGLibSettingsFile = "BFGLibSettings";
	
	protected static BFGLibSettings m_instance;
	
	[SerializeField]
	protected bool m_enableBFGLib;
	
	[SerializeField]
	protected string m_supportUrl;
	
	protected static BFGLibSettings Instance
	{
		get
		{
			if (m_instance == null)
			{
				// Loaded once from Resources; if it is missing, a default instance (flag false,
				// URL null) is created and cached, so the error is logged only once.
				m_instance = Resources.Load("Build Settings/"+kBFGLibSettingsFile, typeof(BFGLibSettings)) as BFGLibSettings;
				if (!m_instance)
				{
					Debug.LogError("Could not find BFGLibSettings in Resources! Default values used all around!");
					m_instance = (BFGLibSettings)ScriptableObject.CreateInstance(typeof(BFGLibSettings));
				}
			}
			return m_instance;
		}
	}
	
	public static bool EnableBFGLib
	{
		get
		{
			return Instance.m_enableBFGLib;
		}
	}
	
	public static string SupportUrl
	{
		get
		{
			return Instance.m_supportUrl;
		}
	}
	
}
