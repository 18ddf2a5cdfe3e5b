/*
 * Keeps one fader object, made on first use and kept across scene loads, which tints a full-screen
 * white texture with the current colour on every GUI pass. FadeTo and FadeFrom start a coroutine
 * on that object. The coroutine steps the alpha over kFadeTime by frame time. The returned
 * Coroutine lets a caller such as SceneLoader yield on the fade before going on.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Fades a full-screen overlay of one colour in and out. It lives on an object of its own that
/// survives scene loads.
/// </summary>
public class FullscreenFader : MonoBehaviour
{
	public const float kFadeTime = 0.5f;

	private static FullscreenFader s_instance;
	/// <summary>
	/// Starts fully transparent, so nothing covers the screen before the first fade.
	/// </summary>
	private Color m_colour = Color.clear;

	public static FullscreenFader Instance
	{
		get
		{
			if(s_instance == null)
			{
				GameObject fader = new GameObject("FullscreenFader");
				DontDestroyOnLoad(fader);
				s_instance = fader.AddComponent<FullscreenFader>();
			}
			return s_instance;
		}
	}

	public static Coroutine FadeToWhite()
	{
		return FadeTo(Color.white);
	}

	public static Coroutine FadeFromWhite()
	{
		return FadeFrom(Color.white);
	}

	public static Coroutine FadeTo(Color colour)
	{
		return Instance.StartCoroutine(Instance.Fade(colour, 0, 1));
	}

	public static Coroutine FadeFrom(Color colour)
	{
		return Instance.StartCoroutine(Instance.Fade(colour, 1, 0));
	}

	private IEnumerator Fade(Color colour, float fromAlpha, float toAlpha)
	{
		// The loop stops before i reaches kFadeTime. If deltaTime were 0.2, i would take 0, 0.2
		// and 0.4, the last lerp giving 0.8 of the way.
		for(float i = 0; i < kFadeTime; i += Time.deltaTime)
		{
			m_colour = new Color(colour.r, colour.g, colour.b, Mathf.Lerp(fromAlpha, toAlpha, i / kFadeTime));
			yield return 1;
		}
		// This pins the exact target alpha after the last step, so a fade to white ends fully
		// opaque and a fade back ends fully clear.
		m_colour = new Color(colour.r, colour.g, colour.b, toAlpha);
	}

	void OnGUI()
	{
		GUI.color = m_colour;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
	}
}
