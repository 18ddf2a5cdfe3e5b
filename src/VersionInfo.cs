using System.IO;

/// <summary>
/// The build's product name, target and revision, a line each in the versionInfo.bin that
/// CopyAndroidData copies into the data folder.
/// </summary>
public class VersionInfo
{
	protected const string kVersionInfoFile = "versionInfo.bin";

	public static string ProductName
	{
		get
		{
			return ReadLine(0);
		}
	}

	public static string TargetName
	{
		get
		{
			return ReadLine(1);
		}
	}

	public static string Revision
	{
		get
		{
			return ReadLine(2);
		}
	}

	private static string ReadLine(int index)
	{
		return File.ReadAllLines(Paths.GameAppDataPath + kVersionInfoFile)[index];
	}
}
