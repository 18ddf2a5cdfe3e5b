using System.Collections.Generic;
using System.IO;

/// <summary>
/// The ZEM high-score table, kept in ZemHighScores.txt in the data folder as a profile name, a tab
/// and a score on each line, and the trophies that a score earns.
/// </summary>
public class ZemFinale
{
	protected const string kHighScoresFile = "ZemHighScores.txt";
	// The score that earns each trophy, lowest first.
	protected static readonly int[] kTrophyScores = { 1000, 5000, 10000 };

	// Best first.
	public static ScoreboardEntry[] ReadHighScoresFile()
	{
		List<ScoreboardEntry> entries = new List<ScoreboardEntry>();
		string path = Paths.GameAppDataPath + kHighScoresFile;
		if(File.Exists(path))
		{
			foreach(string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				entries.Add(new ScoreboardEntry(parts[0], int.Parse(parts[1])));
			}
		}
		entries.Sort(delegate(ScoreboardEntry x, ScoreboardEntry y) { return y.score.CompareTo(x.score); });
		return entries.ToArray();
	}

	// The profile's best score, or -1 when it has none and ZEM is still locked for it.
	public static int UserHighScore(string profileName)
	{
		foreach(ScoreboardEntry entry in ReadHighScoresFile())
		{
			if(entry.name == profileName)
			{
				return entry.score;
			}
		}
		return -1;
	}

	// How many trophies the score earns.
	public static int TrophyLevel(int score)
	{
		int level = 0;
		while(level < kTrophyScores.Length && score >= kTrophyScores[level])
		{
			level++;
		}
		return level;
	}
}
