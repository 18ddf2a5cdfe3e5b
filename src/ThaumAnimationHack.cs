/*
 * Go returns the Coroutine so callers can yield on it. It slides the object 150 units right over
 * about a second, sweeps the two sprite borders over three seconds, then slides it back to the
 * recorded start.
 */
using UnityEngine;
using System.Collections;

public class ThaumAnimationHack : MonoBehaviour
{
	public Sprite m_thaumFullSprite;
	public Sprite m_thaumEmptySprite;
	
	public Coroutine Go()
	{
		return StartCoroutine(_Go());
	}
	
	protected IEnumerator _Go()
	{
		Vector3 start = transform.position;
		{
			float i = 0;
			while(i < 1)
			{
				transform.position = start + (Vector3.right * Mathf.Lerp(0, 150, i));
				yield return 1;
				i += Time.deltaTime;
			}
		}
		
		{
			float i = 0;
			while(i < 3)
			{
				float localTime = i / 3;
				m_thaumFullSprite.m_topBorder = localTime;
				m_thaumEmptySprite.m_bottomBorder = 1.0f - localTime;
				m_thaumFullSprite.SyncWithAtlas();
				m_thaumEmptySprite.SyncWithAtlas();
				yield return 1;
				i += Time.deltaTime;
			}
		}
		
		{
			float i = 0;
			while(i < 1)
			{
				transform.position = start + (Vector3.right * Mathf.Lerp(150, 0, i));
				yield return 1;
				i += Time.deltaTime;
			}
		}
	}
}
