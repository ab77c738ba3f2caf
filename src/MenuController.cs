using UnityEngine;
using UnityEngine.SceneManagement; // Import for scene management

public class MenuController : MonoBehaviour
{
    public GameObject menuPanel; // Reference to the menu panel

    void Start()
    {
        // Ensure the menu is initially disabled
        menuPanel.SetActive(false);
    }

    // Method to toggle the menu visibility
    public void ToggleMenu()
    {
        menuPanel.SetActive(!menuPanel.activeSelf);
        // Toggling in either direction resumes time, so closing a menu after a win or loss also
        // unpauses the game.
        Time.timeScale = 1; // Start the game time
    }

    public void SceneStart()
    {
        SceneManager.LoadScene("Start");
        // Time is reset because finish lines leave timeScale at 0 and the setting persists across
        // scene loads.
        Time.timeScale = 1;
    }

    public void SceneMenu()
    {
        SceneManager.LoadScene("Menu");
        Time.timeScale = 1;
    }

    public void Scene1()
    {
        SceneManager.LoadScene("1");
        Time.timeScale = 1;
    }
    public void Scene2()
    {
        SceneManager.LoadScene("2");
        Time.timeScale = 1;
    }
    public void Scene3()
    {
        SceneManager.LoadScene("3");
        Time.timeScale = 1;
    }
    public void Scene4()
    {
        SceneManager.LoadScene("4");
        Time.timeScale = 1;
    }
    public void Scene5()
    {
        SceneManager.LoadScene("5");
        Time.timeScale = 1;
    }

    // Method to restart the current scene
    public void RestartScene()
    {
        // Time is resumed before reloading because a win or loss left it at 0.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
