using UnityEngine;
using TMPro;
using System.Collections.Generic;

/// <summary>
/// This class gets called at the end of the timed game and determines making entry in the leaderboard or the end screen.
/// </summary>
public class TimeEndScreen : MonoBehaviour
{
    #region Attributes

    /// <summary>Backup of the TMP text for the result.</summary>
    [SerializeField] private TextMeshProUGUI _button_text_mesh_pro;
    /// <summary>Game object which will be shown when the new Highscore has been set.</summary>
    [SerializeField] private GameObject _new_highscore;
    /// <summary>Game object which is shown when the time was faster than a Highscore but the settings could not be saved.</summary>
    [SerializeField] private GameObject _no_highscore;

    #endregion
    #region Methods

    /// <summary>
    /// Checks the time of the game and show the new Highscore screen when the time is better than another.
    /// If the time is better than the rest, the new Highscore will be sorted into the list.
    /// </summary>
    private void Start()
    {
        // Replaces the "0:00" placeholder in the button label; the text must contain it exactly.
        _button_text_mesh_pro.SetText(_button_text_mesh_pro.text.Replace(Parameters.TIME, Timer.GetExactTime()));

        // Runs with changed settings never enter the list; the notice says the time could not be
        // saved.
        if (Parameters.SETTINGS_CHANGED)
        {
            _no_highscore.SetActive(true);
        }

        if (Timer.GetTimeSeconds() < Parameters.MAX_HIGHSCORE_TIME && !Parameters.SETTINGS_CHANGED)
        {
            List<HighscoreEntry> highscore_entries = LoadHighscores.GetList();
            HighscoreEntry new_highscore_entry = new HighscoreEntry();
            new_highscore_entry.time = Timer.GetTimeSeconds();
            // The list is kept sorted and at most MAX_HIGHSCORES long, so beating the last entry
            // (index 9) is enough to qualify.
            if (highscore_entries.Count < Parameters.MAX_HIGHSCORES || new_highscore_entry.time < highscore_entries[Parameters.MAX_HIGHSCORES - 1].time)
            {
                // The banner appears only for a new best, that is a time below the first entry or
                // an empty list.
                if (highscore_entries.Count == 0 ||new_highscore_entry.time < highscore_entries[0].time)
                {
                    _new_highscore.SetActive(true);
                }
                highscore_entries.Add(new_highscore_entry);
                // Sort relies on HighscoreEntry's own comparison ordering by time, fastest first.
                highscore_entries.Sort();
                if (highscore_entries.Count == Parameters.MAX_HIGHSCORES + 1)
                {
                    // Adding to a full list gives 11 entries; the slowest is dropped to keep 10.
                    highscore_entries.RemoveAt(Parameters.MAX_HIGHSCORES);
                }
                XMLManager.GetInstance().SaveScores(highscore_entries);
            }
        }
    }

    #endregion
}
