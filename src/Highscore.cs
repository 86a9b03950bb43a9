using System.Collections.Generic;

/// <summary>
/// The root of highscores.xml: the list of <see cref="HighscoreEntry"/> objects that <see cref="XMLManager"/> saves and loads.
/// </summary>
public class Highscore
{
    /// <summary>The saved entries, empty until a score is saved.</summary>
    public List<HighscoreEntry> list = new List<HighscoreEntry>();
}
