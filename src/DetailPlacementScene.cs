using UnityEngine;

/// <summary>
/// A detail-placement scene: each detail shows in its place once it is placed.
/// </summary>
public class DetailPlacementScene : MonoBehaviour
{
	public GameObject[] m_details;

	private static DetailPlacementScene s_instance;

	protected void Awake()
	{
		s_instance = this;
	}

	public static bool InDetailPlacementScene()
	{
		return s_instance != null;
	}

	// Places every detail not yet placed.
	public static void PlaceAllDetails()
	{
		foreach(GameObject detail in s_instance.m_details)
		{
			if(!detail.active)
			{
				detail.active = true;
				Debug.Log("Placed " + detail.name);
			}
		}
	}
}
