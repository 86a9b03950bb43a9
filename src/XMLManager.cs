using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// This class contains functions to load or save scores as xml.
/// </summary>
public class XMLManager
{
    #region Attributes

    /// <summary>The instance of <see cref="XMLManager"/>.</summary>
    private static XMLManager _instance;
    /// <summary>The <see cref="Highscore"/> object which contains a list of <see cref="HighscoreEntry"/> objects.</summary>
    private Highscore highscore = new Highscore();

    #endregion
    #region Methods

    /// <summary>
    /// Private constructor, use <see cref="GetInstance"/> instead.
    /// </summary>
    private XMLManager()
    {
    }

    /// <summary>
    /// Getter of instance.
    /// </summary>
    /// <returns>Returns the current instance.</returns>
    public static XMLManager GetInstance()
    {
        if(_instance == null)
        {
            _instance = new XMLManager();
            // The folder sits under the working directory; the backslash path assumes Windows
            // separators.
            if (!Directory.Exists(Directory.GetCurrentDirectory() + Parameters.PATH_HIGHSCORES))
            {
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + Parameters.PATH_HIGHSCORES);
            }
        }
        return _instance;
    }

    /// <summary>
    /// Saves the scores as xml.
    /// </summary>
    /// <param name="scoresToSave">The scores list containing the scores to save.</param>
    public void SaveScores(List<HighscoreEntry> scoresToSave)
    {
        // The caller's list is stored by reference, and LoadScores returns this same list while no
        // file exists.
        highscore.list = scoresToSave;
        XmlSerializer serializer = new XmlSerializer(typeof(Highscore));
        // FileMode.Create overwrites the whole file, so the list passed in must be complete.
        FileStream stream = new FileStream(Directory.GetCurrentDirectory() + Parameters.PATH_HIGHSCORES + Parameters.HIGHSCORES_XML, FileMode.Create);
        serializer.Serialize(stream, highscore);
        stream.Close();
    }

    /// <summary>
    /// Loads scores from the xml file.
    /// </summary>
    /// <returns>Returns a list containing all scores.</returns>
    public List<HighscoreEntry> LoadScores()
    {
        // With no file the empty default list is returned, which TimeEndScreen treats as no
        // scores.
        if (File.Exists(Directory.GetCurrentDirectory() + Parameters.PATH_HIGHSCORES + Parameters.HIGHSCORES_XML))
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Highscore));
            using (FileStream stream = new FileStream(Directory.GetCurrentDirectory() + Parameters.PATH_HIGHSCORES + Parameters.HIGHSCORES_XML, FileMode.Open))
            using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                // The "as" cast gives null if the root is not a Highscore, and the return below
                // would then throw.
                highscore = serializer.Deserialize(reader) as Highscore;
            }
        }
        return highscore.list;
    }

    #endregion
}
