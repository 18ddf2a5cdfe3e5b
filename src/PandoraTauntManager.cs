using UnityEngine;

/// <summary>
/// Pandora's taunts in a scene, played in turn.
/// </summary>
public class PandoraTauntManager : MonoBehaviour
{
	public SubtitledAudio[] m_taunts;

	private static PandoraTauntManager s_instance;
	private int m_nextTaunt = 0;

	protected void Awake()
	{
		s_instance = this;
	}

	public static void PlayNextTaunt()
	{
		Subtitles.PlaySubtitle(s_instance.m_taunts[s_instance.m_nextTaunt]);
		s_instance.m_nextTaunt = (s_instance.m_nextTaunt + 1) % s_instance.m_taunts.Length;
	}
}
