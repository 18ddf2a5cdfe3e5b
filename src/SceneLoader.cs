using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a scene behind a full-screen fade: out to the colour, the load, then back in.
/// </summary>
public class SceneLoader
{
	public static void LoadSceneThroughBlack(string sceneName)
	{
		FullscreenFader.Instance.StartCoroutine(LoadScene(sceneName, Color.black));
	}

	public static void LoadSceneThroughWhite(string sceneName)
	{
		FullscreenFader.Instance.StartCoroutine(LoadScene(sceneName, Color.white));
	}

	private static IEnumerator LoadScene(string sceneName, Color colour)
	{
		yield return FullscreenFader.FadeTo(colour);
		Application.LoadLevel(sceneName);
		yield return FullscreenFader.FadeFrom(colour);
	}
}
