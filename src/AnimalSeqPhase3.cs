/*
 * On input press it destroys its collider and, behind a white fade, hides this object and the
 * happy animal, shows the reward text, animation and sound; two seconds after fading back it sets
 * the medallion flag and loads the island scene.
 */
using UnityEngine;
using System.Collections;

public class AnimalSeqPhase3 : MonoBehaviour
{
	public GameObject m_happyAnimal;
	public GUIText m_youGotTheText;
	public Animation m_moneyshotItemAnimation;
	public AudioClip m_rewardSound;
	

	void OnInputDown()
	{
		Destroy(collider);
		StartCoroutine(Go());
	}
	
	IEnumerator Go()
	{
		yield return FullscreenFader.FadeToWhite();
		renderer.enabled = false;
		m_happyAnimal.renderer.enabled = false;
		m_youGotTheText.text = "You got the Medallion of Spring!";
		m_moneyshotItemAnimation.Play();
		AudioManager.PlaySFX(m_rewardSound);
		yield return FullscreenFader.FadeFromWhite();
		
		yield return new WaitForSeconds(2);
		
		StateManager.Set("Ascent_Dolphin_GotMedallion", true);
		SceneLoader.LoadSceneThroughBlack("Ascent_Island");
	}
}
