using UnityEngine;

/// <summary>
/// A hidden-object scene: each of its objects stays hidden in the scene until it is found.
/// </summary>
public class HiddenObjectScene : MonoBehaviour
{
	public GameObject[] m_objects;

	private static HiddenObjectScene s_instance;

	protected void Awake()
	{
		s_instance = this;
	}

	public static bool InHiddenObjectScene()
	{
		return s_instance != null;
	}

	// Finds every object still hidden.
	public static void GetAllObjects()
	{
		foreach(GameObject hidden in s_instance.m_objects)
		{
			if(hidden.active)
			{
				hidden.active = false;
				Debug.Log("Found " + hidden.name);
			}
		}
	}
}
