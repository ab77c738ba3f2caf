using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SplashScreenController : MonoBehaviour
{
    public float splashDuration = 3f; // Durasi splashscreen dalam detik
    public string nextSceneName; // Nama scene yang akan dimuat setelah splashscreen

    void Start()
    {
        StartCoroutine(ShowSplashScreen());
    }

    IEnumerator ShowSplashScreen()
    {
        // WaitForSeconds uses scaled time, so with timeScale at 0 the switch never happens.
        yield return new WaitForSeconds(splashDuration);

        // Pindah ke scene berikutnya
        SceneManager.LoadScene(nextSceneName);
    }
}
