// Stand-in for the Android display-metrics plug-in: the stand-in screen's pixels and dots per inch.
using UnityEngine;

public class DisplayMetricsAndroid
{
	public const float kDotsPerInch = 160f;

	public static float XDPI
	{
		get
		{
			return kDotsPerInch;
		}
	}

	public static float YDPI
	{
		get
		{
			return kDotsPerInch;
		}
	}

	public static int WidthPixels
	{
		get
		{
			return Screen.width;
		}
	}

	public static int HeightPixels
	{
		get
		{
			return Screen.height;
		}
	}
}
