using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// This class contains all functions needed to load the given scene.
/// </summary>
public class SwitchScene : MonoBehaviour
{
    #region Attributes

    /// <summary>Contains the name of the scene which will be loaded.</summary>
    [SerializeField] private string _scene_name;
    /// <summary>Backup for the pause menu canvas.</summary>
    [SerializeField] private Canvas _canvas;
    /// <summary>Backup for the pause menu canvas group.</summary>
    [SerializeField] private CanvasGroup _canvas_group;
    /// <summary>Backup for the animator of the main menu music scene</summary>
    public Animator _animator;
    /// <summary>Waiting time to change music and fade out</summary>
    public float _waitTime;

    #endregion
    #region Methods

    /// <summary>
    /// Called from an action component when an event (like enter or clicking) happens.
    /// Loads scene and sets canvas attributes and time scale to default.
    /// </summary>
    public void LoadScene()
    {
        // Restored first because the menus that call this run while paused or on the end screen at
        // timeScale 0.
        Time.timeScale = 1;
        if (_canvas_group)
        {
            _canvas_group.alpha = 0;
            _canvas_group.interactable = false;
        }

        // Unity's null check on the animator chooses between a music fade and an immediate load.
        if (_animator)
        {
            StartCoroutine(ChangeMusic());
        }
        else
        {
            SceneManager.LoadScene(_scene_name);
        }

    }

    /// <summary>
    /// Starts the coroutine which lets the music switch.
    /// </summary>
    /// <returns>Time until fade animation is completed and scene changes.</returns>
    private IEnumerator ChangeMusic()
    {
        _animator.SetTrigger(Parameters.FADE_OUT);
        // This waits in scaled time, which LoadScene has just set to 1, so the fade delay can
        // elapse.
        yield return new WaitForSeconds(_waitTime);
        SceneManager.LoadScene(_scene_name);
    }

    #endregion
}
