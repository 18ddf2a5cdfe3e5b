using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's host in this process, one test at a time, and gives back what it printed.
public class Play
{
	public static readonly string[] kMakeAnn = { "type Ann", "enter", "wait 1" };
	// Three fingers turned half round: the gesture that opens the cheat panel.
	public static readonly string[] kGesture = { "touch 100,100 100,300 400,200", "touch 500,100 500,300 100,200", "touch" };
	public static string Folder;

	// Lets the last test's fades end, then starts the player on a fresh data folder, up to the title.
	public static string Boot(params string[] commands)
	{
		Run("wait 1");
		Folder = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
		return Restart(commands);
	}

	// A fresh player whose profile Ann is on the main menu.
	public static string Title(params string[] commands)
	{
		return Boot(kMakeAnn) + Run(commands);
	}

	// Starts the player again on the same data folder.
	public static string Restart(params string[] commands)
	{
		return Capture(delegate { Scenes.Start(Folder); }) + Run("wait 2") + Run(commands);
	}

	public static string Run(params string[] commands)
	{
		return Capture(delegate
		{
			foreach(string command in commands)
			{
				Program.Run(command);
			}
		});
	}

	public static string Capture(System.Action body)
	{
		StringWriter log = new StringWriter();
		TextWriter standard = System.Console.Out;
		System.Console.SetOut(log);
		try
		{
			body();
		}
		finally
		{
			System.Console.SetOut(standard);
		}
		return log.ToString();
	}

	// The number of the first control with that text in a "show".
	public static int Number(string shown, string text)
	{
		return int.Parse(Regex.Match(shown, @"(\d+) \w+ """ + Regex.Escape(text) + @"""").Groups[1].Value);
	}
}
