/*
 * Copies the version info file and numbered logo images from the APK's streaming assets into
 * persistent data, then logs the screen size in inches and loads m_nextLevel. Awake starts the two
 * copy coroutines before the waiter. Each raises the shared static counter before its first yield,
 * which runs inside StartCoroutine, so the waiter sees a nonzero count until both have lowered it.
 */
using UnityEngine;
using System.IO;
using System.Collections;

[AddComponentMenu("Android/CopyAndroidData")]
public class CopyAndroidData : MonoBehaviour
{
	protected const string kVersionInfoFile = "versionInfo.bin";
	
	protected const string kLogoFile = "Logo";
	protected const string kLogoExtension = ".png";
	
	protected const string kAndroidPrefix = "jar:file://";
	protected const string kAndroidSuffix = "!/assets/";
	
	[SerializeField]
	protected string m_nextLevel;
	
	protected static int m_coroutines = 0;
	
	protected static string StreamingPath
	{
		// On Android, Application.dataPath is the APK, so this builds a jar URL into its assets
		// folder that WWW can read.
		get { return kAndroidPrefix + Application.dataPath + kAndroidSuffix ;  }
	}
	
	protected void Awake()
	{
		Debug.Log("Copying StreamingAssets...");
		StartCoroutine(CopyVersionInfo());
		StartCoroutine(CopyLogos());
		StartCoroutine(SwitchWhenCoroutinesFinish());
	}
	
	protected IEnumerator SwitchWhenCoroutinesFinish()
	{
		while(m_coroutines > 0)
		{
			yield return 1;
		}
		
		Debug.Log("Finished copying StreamingAssets");
		
		float xDensity = DisplayMetricsAndroid.XDPI;
		float xSize = DisplayMetricsAndroid.WidthPixels;
		
		float yDensity = DisplayMetricsAndroid.YDPI;
		float ySize = DisplayMetricsAndroid.HeightPixels;
		
		Debug.Log("Screen reported as " + (xSize / xDensity).ToString("f1") + "\"x" + (ySize / yDensity).ToString("f1") + "\"");
		
		Node.LoadNode(m_nextLevel);
	}
	
	
	protected IEnumerator CopyVersionInfo()
	{
		m_coroutines++;
		WWW www = new WWW(Path.Combine(StreamingPath, kVersionInfoFile));
		yield return www;
		// A failed read leaves the copy already in the data folder as it is.
		if(www.error == null)
		{
			File.WriteAllBytes(Path.Combine (Application.persistentDataPath, kVersionInfoFile), www.bytes);
			Debug.Log("Copied versionInfo.bin");
		}
		else
		{
			Debug.LogError(www.error);
		}
		m_coroutines--;
	}
	
	protected IEnumerator CopyLogos()
	{
		m_coroutines++;
		int fileIndex = 0;
		// Tries Logo0.png, Logo1.png and so on, stopping at the first failed read, so with only
		// Logo0 and Logo2 present, just Logo0 is copied.
		while(true)
		{
			string fileName = kLogoFile + fileIndex + kLogoExtension;
			WWW www = new WWW(Path.Combine(StreamingPath, fileName));
			yield return www;
			
			if(www.error != null)
				break;
			
			File.WriteAllBytes(Path.Combine (Application.persistentDataPath, fileName), www.bytes);
			Debug.Log("Copied " + fileName);
			fileIndex++;
		}

		m_coroutines--;
	}
}
