/*
 * Offers scene loading, object toggling and fader calls as instance methods, plus a loading
 * variant whose scene name and optional fader live in static fields read by a static coroutine.
 * LoadLevelWithLoading stores the name and then starts that coroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class UiUtils : MonoBehaviour
{
    public static string _loadLevelWithLoadingSceneName = null;
    public static UiFader _fader = null;

    public void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    public void EnableGameObject(GameObject gameObject)
    {
        gameObject.SetActive(true);
    }

    public void DisableGameObject(GameObject gameObject)
    {
        gameObject.SetActive(false);
    }

    public void LoadLevelWithLoading(string levelName)
    {
        _loadLevelWithLoadingSceneName = levelName;
        StartCoroutine(LoadLevelCoroutine());
    }

    public void FadeIn(UiFader fader)
    {
        fader.FadeIn();
    }

    public void FadeOut(UiFader fader)
    {
        fader.FadeOut();
    }

    /// <summary>
    /// With no stored name the coroutine ends at once; otherwise the scene loads with activation
    /// held off and the loop checks real time each frame for at least four seconds.
    /// </summary>
    public static IEnumerator LoadLevelCoroutine()
    {
        if (_loadLevelWithLoadingSceneName != null)
        {
            Application.backgroundLoadingPriority = ThreadPriority.Low;

            float startTime = Time.realtimeSinceStartup;
            AsyncOperation async = SceneManager.LoadSceneAsync(_loadLevelWithLoadingSceneName);
            async.allowSceneActivation = false;
            while (true)
            {
                if (Time.realtimeSinceStartup - startTime > 4f)
                {
                    // Without a fader the scene activates right away; with one, activation waits
                    // until its alpha reaches 1, and both statics are cleared first.
                    if (_fader == null)
                    {
                        async.allowSceneActivation = true;
                        _loadLevelWithLoadingSceneName = null;
                    }
                    else
                    {
                        _fader.FadeOut();
                        while(_fader.alpha < 1)
                        {
                            yield return null;
                        }

                        _loadLevelWithLoadingSceneName = null;
                        _fader = null;
                        async.allowSceneActivation = true;
                    }
                    break;
                }
                yield return null;
            }
        }
    }
}
