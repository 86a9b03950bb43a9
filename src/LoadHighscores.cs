/*
 * Loads the saved scores, sorts them fastest first and writes a fixed-length ranked list into the
 * text field. The sorted list is kept static so other code can read it through GetList.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LoadHighscores : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI _highscore_list_text_mesh_pro;

    private static List<HighscoreEntry> _list = new List<HighscoreEntry>();

    // Start is called before the first frame update
    void Start()
    {
        _list = XMLManager.GetInstance().LoadScores();
        _list.Sort();
        _highscore_list_text_mesh_pro.SetText(BuildList());
    }

    public static List<HighscoreEntry> GetList() {
        return _list;
    }

    private string BuildList() {
        var list = "";
        for (int i = 0; i < _list.Count && i < Parameters.MAX_HIGHSCORES; i++) {
            list += (i+1).ToString("00") + ".\t" + _list[i].time.ToString(Parameters.EXACT_FORMAT) + " seconds\n";
        }
        // Pads the remaining ranks with the default text. Three scores and a limit of ten give
        // times at 01 to 03 and the default at 04 to 10.
        for ( int i = _list.Count; i < Parameters.MAX_HIGHSCORES; i++) {
            list += (i+1).ToString("00") + ".\t" + Parameters.DEFAULT_SECONDS + "\n";
        }
        return list;
    }
}
