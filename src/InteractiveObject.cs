/*
 * Opens the minigame1 object whenever a Player-tagged collider enters this trigger; this script
 * never hides it.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour
{
    public GameObject minigame1;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            StartMinigame();
        }
    }

    void StartMinigame()
    {
        minigame1.SetActive(true);
    }
}
