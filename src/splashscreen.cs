/*
 * Plays a full-screen splash movie, then loads the named scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashscreen : MonoBehaviour
{
    public string sceneName;
    private AsyncOperation asyncLoad;
    public float time = 1;

    // Use this for initialization
    void Start()
    {
        Handheld.PlayFullScreenMovie("Splash1.mp4",Color.black, FullScreenMovieControlMode.Hidden);
        StartCoroutine(SplashRoutine());
    }

    IEnumerator SplashRoutine(float wait = 0f)
    {
        asyncLoad = SceneManager.LoadSceneAsync(sceneName);
        // Activation is held back while two end-of-frame waits pass, then released, so the scene
        // switches as soon as loading finishes.
        asyncLoad.allowSceneActivation = false;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        asyncLoad.allowSceneActivation = true;
      }
}
