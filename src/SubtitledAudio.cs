using UnityEngine;

/// <summary>
/// A voice line and its subtitle.
/// </summary>
public class SubtitledAudio : ScriptableObject
{
	public AudioClip m_clip;
	public string m_subtitle;

	public float Duration()
	{
		return m_clip.length;
	}
}
