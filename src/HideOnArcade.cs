/*
 * In arcade mode, switches off the three enter-text objects on the pause, win and end screens
 * every frame. Whenever one of those screens enables its text, it is hidden again.
 */
using UnityEngine;

public class HideOnArcade : MonoBehaviour
{
    [SerializeField]
    private GameObject _enter_text_pause;
    [SerializeField]
    private GameObject _enter_text_win;
    [SerializeField]
    private GameObject _enter_text_end;

    // Update is called once per frame
    void Update()
    {
        if (Parameters.ARCADE) {
            if (_enter_text_pause.activeSelf) {
                _enter_text_pause.SetActive(false);
            }
            if (_enter_text_win.activeSelf) {
                _enter_text_win.SetActive(false);
            }
            if (_enter_text_end.activeSelf) {
                _enter_text_end.SetActive(false);
            }
        }
    }
}
