/*
 * Shows the arcade instructions when arcade mode is on and the keyboard instructions otherwise,
 * hiding the other set.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour
{
    [SerializeField]
    private GameObject _text;

    [SerializeField]
    private GameObject _text_arcade;

    void Start()
    {
        if (Parameters.ARCADE) {
            _text.SetActive(false);
            _text_arcade.SetActive(true);
        }
        else {
            _text.SetActive(true);
            _text_arcade.SetActive(false);
        }
    }
}
