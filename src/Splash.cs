using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine;

/// <summary>
/// This class contains all functions needed to load the given scene.
/// </summary>
public class Splash : MonoBehaviour
{
    #region Attributes

    /// <summary>Shows the time the splash screen has to wait.</summary>
    [SerializeField] private int _wait_time = Parameters.WAIT_SPLASH;
    /// <summary>Contains the name of the scene which will be loaded.</summary>
    [SerializeField] private string _scene = Parameters.MAIN_MENU;

    #endregion
    #region Methods

    /// <summary>
    /// Starts the coroutine after the wait time expires to load the scene.
    /// </summary>
    private void Start()
    {
        // Start cannot wait on its own, so the delay runs in a coroutine.
        StartCoroutine(WaitSplash());
    }

    /// <summary>
    /// After the wait time expires the scene is loaded using the scene manager.
    /// </summary>
    /// <returns>The wait time when the execution happens.</returns>
    private IEnumerator WaitSplash()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 would hold the splash forever.
        yield return new WaitForSeconds(_wait_time);
        SceneManager.LoadScene(_scene);
    }

    #endregion
}
