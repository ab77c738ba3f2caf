/*
 * Shows the interact button while a Player-tagged collider is inside this trigger and hides it on
 * exit; Interact loads the scene named by sceneToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorInteraction : MonoBehaviour
{
    public GameObject interactButton;
    public string sceneToLoad;

    void Start()
    {
        // Hidden at start so it appears only after the player enters.
        interactButton.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            interactButton.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            interactButton.SetActive(false);
        }
    }

    public void Interact()
    {
        SceneManager.LoadScene(sceneToLoad);
    }
}
