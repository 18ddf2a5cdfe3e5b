/*
 * Fire plays the white-out subtitle, waits its whole duration, and only then plays the reward
 * object's animation.
 */
using UnityEngine;
using System.Collections;

public class AnimalSeqPhase2 : MonoBehaviour
{
	public SubtitledAudio m_whiteOutSubtitle;
	public Animation m_3DRewardObject;

	public void Fire()
	{
		StartCoroutine(FireCoroutine());
	}
	
	protected IEnumerator FireCoroutine()
	{
		Subtitles.PlaySubtitle(m_whiteOutSubtitle);
		yield return new WaitForSeconds(m_whiteOutSubtitle.Duration());
		m_3DRewardObject.Play();
	}
}
