/*
 * Ends stage 1 on trigger entry: the assigned player object wins and stores Scene1Completed, an
 * "enemy"-tagged object loses, and both freeze time until a menu load sets timeScale back to 1.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour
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
            Debug.Log("Player reached the finish line.");
            winPanel.SetActive(true);
            Time.timeScale = 0;
            // MinigameAccessController reads this flag to unlock level 2; Save writes it to disk
            // at once.
            PlayerPrefs.SetInt("Scene1Completed", 1);
            PlayerPrefs.Save();
        }
        else if (other.CompareTag("enemy"))
        {
            Debug.Log("Enemy reached the finish line.");
            losePanel.SetActive(true);
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Lose path for other scripts; PlayerSetup calls it when health reaches 0.
    /// </summary>
    public void TriggerEnemyFinish()
    {
        Debug.Log("Enemy reached the finish line.");
        losePanel.SetActive(true);
        Time.timeScale = 0;
    }
}
