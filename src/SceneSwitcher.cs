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
        SceneManager.LoadScene(sceneName);
    }

    // Fungsi untuk memulai ulang permainan
    public void NewGame()
    {
        // Clears every PlayerPrefs key, including stats and points, before returning to the menu.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("menu");
    }

    // Fungsi untuk keluar dari aplikasi
    public void ExitApp()
    {
        Debug.Log("Exiting application...");
        Application.Quit();
    }
}
