/*
 * Ends stage 5 on trigger entry: the assigned player object wins and stores Scene5Completed, an
 * "enemy"-tagged object loses, and both freeze time until a menu load sets timeScale back to 1.
 */
using UnityEngine;

public class FinishLine5 : MonoBehaviour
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
            Debug.Log("Player reached the finish line in Scene 5.");
            winPanel.SetActive(true);
            Time.timeScale = 0;
            PlayerPrefs.SetInt("Scene5Completed", 1);
            // Save writes the flag to disk at once rather than waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }
        else if (other.CompareTag("enemy"))
        {
            Debug.Log("Enemy reached the finish line in Scene 5.");
            losePanel.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
