using UnityEngine;

/// <summary>
/// A puzzle of a scene; it is the active puzzle until it is solved.
/// </summary>
public class Puzzle : MonoBehaviour
{
	public static Puzzle m_activePuzzle;

	protected void Awake()
	{
		m_activePuzzle = this;
	}

	// Solves the puzzle.
	public void Cheat()
	{
		Debug.Log("Solved " + name);
		m_activePuzzle = null;
	}
}
