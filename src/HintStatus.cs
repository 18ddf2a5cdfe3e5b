using UnityEngine;

/// <summary>
/// How full the hint meter is, from 0 (empty) to 1 (a hint is ready).
/// </summary>
public class HintStatus
{
	private static float s_fullness = 1f;

	public static float Fullness
	{
		get
		{
			return s_fullness;
		}
		set
		{
			s_fullness = Mathf.Clamp01(value);
		}
	}

	public static void ResetStatus()
	{
		Fullness = 1f;
	}
}
