/*
 * Plays an optional opening voice-over, then on input release plays an animation and, after one
 * second, sweeps the full sprite's top border from 0 toward 1 and the empty sprite's bottom border
 * from 1 toward 0 over m_thaumDrainTime seconds.
 */
using UnityEngine;
using System.Collections;

public class AnimalSeqPhase1 : MonoBehaviour
{
	public SubtitledAudio m_openingVO;
	public Animation m_animation;
	public Sprite m_thaumFullSprite;
	public Sprite m_thaumEmptySprite;
	public float m_thaumDrainTime;
	
	private void Start()
	{
		StartCoroutine(StartUp());
	}
	
	private IEnumerator StartUp()
	{
		if(m_openingVO != null)
		{
			// Layer 2 is Unity's built-in Ignore Raycast layer; it is restored to Default once the
			// voice-over has finished.
			gameObject.layer = 2;
			Subtitles.PlaySubtitle(m_openingVO);
			yield return new WaitForSeconds(m_openingVO.Duration());
			gameObject.layer = 0;
		}
	}
	
	private void OnInputUp()
	{
		Destroy(collider);
		
		StartCoroutine(RunSequence());
	}
	
	private IEnumerator RunSequence()
	{
		m_animation.Play();
		yield return new WaitForSeconds(1.0f);
		float time = 0;
		while(time < m_thaumDrainTime)
		{
			float localTime = (time / m_thaumDrainTime);
			m_thaumFullSprite.m_topBorder = localTime;
			m_thaumEmptySprite.m_bottomBorder = 1.0f - localTime;
			m_thaumFullSprite.SyncWithAtlas();
			m_thaumEmptySprite.SyncWithAtlas();
			yield return 1;
			// Time advances after the yield, so the last frame drawn has localTime just below 1.
			time += Time.deltaTime;
		}
	}
}
