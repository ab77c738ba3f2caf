using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwitcher : MonoBehaviour
{
    void Start()
    {
        // Tidak ada yang perlu diinisialisasi di sini untuk script ini
    }

    void Update()
    {
        // Skrip ini tidak memerlukan logika update
    }

    // Fungsi untuk beralih ke scene tertentu
    public void LoadScene(string sceneName)
    {
        // The name must be a scene added to the build.
        // A loss leaves timeScale at 0, so time runs again before the next scene.
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneName);
    }

    // Fungsi untuk memulai ulang permainan
    public void NewGame()
    {
        // Clears every PlayerPrefs key, including stats and points, before returning to the menu.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        SceneManager.LoadScene("menu");
    }

    // Fungsi untuk keluar dari aplikasi
    public void ExitApp()
    {
        Debug.Log("Exiting application...");
        Application.Quit();
    }
}
