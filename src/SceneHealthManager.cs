/*
 * Tracks health for one scene, seeded from the saved "Health" value, and shows it in a text and a
 * health bar. Damage only lowers this copy and never writes it back to PlayerPrefs. At zero or
 * below it shows the lose panel and stops time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneHealthManager : MonoBehaviour
{
    public int healthScene;
    public Text healthSceneText;
    public HealthBarUI healthBarUI;
    public GameObject losePanel;


    void Start()
    {
        // Falls back to 1, so a missing save still gives a living player.
        healthScene = PlayerPrefs.GetInt("Health", 1);
        UpdateHealthSceneDisplay();

        if (healthBarUI != null)
        {
            healthBarUI.SetMaxHealth(healthScene); // Set max health for health bar
        }

        if (losePanel != null)
        {
            losePanel.SetActive(false);
        }
    }

    public void TakeDamage(int damage)
    {
        healthScene -= damage;
        Debug.Log("HealthScene after damage: " + healthScene);
        UpdateHealthSceneDisplay();

        if (healthBarUI != null)
        {
            healthBarUI.SetHealth(healthScene); // Update health bar
        }

        // Using <= also catches overshoot: 2 health and 5 damage gives -3, which still counts as a
        // loss.
        if (healthScene <= 0)
        {
            Debug.Log("Player has died in the scene.");
            if (losePanel != null)
            {
                losePanel.SetActive(true);
            }
            // Stops every time-scaled update until something sets timeScale back.
            Time.timeScale = 0; // Hentikan permainan
        }
    }

    private void UpdateHealthSceneDisplay()
    {
        if (healthSceneText != null)
        {
            healthSceneText.text = "Scene Health: " + healthScene.ToString();
        }
    }
}
