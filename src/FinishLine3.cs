/*
 * Ends stage 3 on trigger entry: the assigned player object wins and stores Scene3Completed, an
 * "enemy"-tagged object loses, and both freeze time until a menu load sets timeScale back to 1.
 */
using UnityEngine;

public class FinishLine3 : MonoBehaviour
{
    public GameObject player;
    public GameObject winPanel;
    public GameObject losePanel;

    void Start()
    {
        winPanel.SetActive(false);
        losePanel.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == player)
        {
            Debug.Log("Player reached the finish line in Scene 3.");
            winPanel.SetActive(true);
            Time.timeScale = 0;
            // MinigameAccessController reads this flag to unlock level 4.
            PlayerPrefs.SetInt("Scene3Completed", 1);
            PlayerPrefs.Save();
        }
        else if (other.CompareTag("enemy"))
        {
            Debug.Log("Enemy reached the finish line in Scene 3.");
            losePanel.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
