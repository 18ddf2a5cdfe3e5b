/// <summary>
/// One row of the ZEM high-score table.
/// </summary>
public class ScoreboardEntry
{
	public string name;
	public int score;

	public ScoreboardEntry(string name, int score)
	{
		this.name = name;
		this.score = score;
	}
}
