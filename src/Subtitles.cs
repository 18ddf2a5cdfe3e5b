using UnityEngine;

/// <summary>
/// Plays a voice line and shows its subtitle until the line ends.
/// </summary>
public class Subtitles : MonoBehaviour
{
	private static Subtitles s_instance;
	private string m_text;
	private float m_endTime;

	public static void PlaySubtitle(SubtitledAudio line)
	{
		if(s_instance == null)
		{
			s_instance = new GameObject("Subtitles").AddComponent<Subtitles>();
		}
		AudioManager.PlayVoice(line.m_clip);
		s_instance.m_text = line.m_subtitle;
		s_instance.m_endTime = Time.time + line.Duration();
	}

	void OnGUI()
	{
		if(Time.time < m_endTime)
		{
			GUILayout.Label(m_text);
		}
	}
}
