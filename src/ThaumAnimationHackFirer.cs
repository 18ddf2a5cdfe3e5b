/*
 * Exposes a single public method that starts m_tah's animation.
 */
using UnityEngine;

public class ThaumAnimationHackFirer : MonoBehaviour
{
	public ThaumAnimationHack m_tah;
	
	public void MakeThaumometerAnimate()
	{
		m_tah.Go();
	}
}
