using UnityEngine;

/// <summary>
/// Plays the game's sounds, each at its channel's volume. GameSettings keeps the volumes.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager s_instance;
	private AudioSource m_source;

	public static float BGMVolume { get; set; }

	public static float VoiceVolume { get; set; }

	public static float SFXVolume { get; set; }

	public static float AmbVolume { get; set; }

	protected void Awake()
	{
		s_instance = this;
		m_source = gameObject.AddComponent<AudioSource>();
		GameSettings.LoadSettings();
	}

	public static void PlaySFX(AudioClip clip)
	{
		s_instance.m_source.PlayOneShot(clip, SFXVolume);
	}

	public static void PlayVoice(AudioClip clip)
	{
		s_instance.m_source.PlayOneShot(clip, VoiceVolume);
	}
}
