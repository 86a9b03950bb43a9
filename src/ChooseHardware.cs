/*
 * Picks arcade or keyboard mode from whichever key is held, stores the choice in the static
 * Parameters.ARCADE flag, then loads the configured scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChooseHardware : MonoBehaviour
{
    [SerializeField]
    private string _scene_name;

    void Update()
    {
        if (Input.GetKey(Parameters.ARCADE_A)) {
            Parameters.ARCADE = true;
            SceneManager.LoadScene(_scene_name);
        }
        if (Input.GetKey(KeyCode.Space)) {
            Parameters.ARCADE = false;
            SceneManager.LoadScene(_scene_name);
        }
    }
}
