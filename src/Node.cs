using UnityEngine;

/// <summary>
/// A location of the game. Its scene holds a Node of the same name, which becomes the current
/// profile's location when the scene loads.
/// </summary>
public class Node : MonoBehaviour
{
	private static Node s_currentNode;

	public static Node CurrentNode
	{
		get
		{
			return s_currentNode;
		}
	}

	public string NodeName
	{
		get
		{
			return name;
		}
	}

	public static void LoadNode(string nodeName)
	{
		SceneLoader.LoadSceneThroughBlack(nodeName);
	}

	protected void Awake()
	{
		s_currentNode = this;
		StateManager.Set("profile_currentLocation", NodeName);
	}
}
