using UnityEngine.SceneManagement;
using UnityEngine;
/// <summary>
/// Reloads the scene when the player presses the <see cref="KeyCode.Return"/> key and if the pause is active. 
/// </summary>
public class RetryEnter : MonoBehaviour
{
    /// <summary>Contains the name of the scene which will be loaded.</summary>
    [SerializeField] private string _scene_name;
    /// <summary>Backup for the pause menu canvas.</summary>
    [SerializeField] private Canvas _canvas;
    /// <summary>Backup for the pause menu canvas group.</summary>
    [SerializeField] private CanvasGroup _canvas_group;

    /// <summary>
    /// Checks every frame if the <see cref="KeyCode.Return"/> key is pressed and reloads the scene in that case. 
    /// </summary>
    private void Update()
    {
        // Same pause check as ResumeEnter; with both on one canvas, one Return both resumes and
        // reloads.
        if (Input.GetKeyDown(KeyCode.Return) && _canvas.sortingOrder == Parameters.GAME_FRONT)
        {
            if (_canvas)
            {
                _canvas.gameObject.SetActive(false);
            }
            // timeScale must go back to 1 before loading, since it is global and would keep the
            // new scene frozen.
            Time.timeScale = 1;
            _canvas_group.alpha = 0;
            _canvas_group.interactable = false;
            SceneManager.LoadScene(_scene_name);
        }
    }
}
