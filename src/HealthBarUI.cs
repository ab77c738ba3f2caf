/*
 * Drives a slider from the SceneHealthManager on playerTransform: Start takes the starting health
 * as maximum, and each frame Update pins the slider to the player's screen position and writes the
 * current health.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarUI : MonoBehaviour
{
    public Slider healthBarSlider;
    public Transform playerTransform;
    public Vector3 offset;
    private SceneHealthManager sceneHealthManager;

    void Start()
    {
        sceneHealthManager = playerTransform.GetComponent<SceneHealthManager>();
        if (sceneHealthManager != null)
        {
            SetMaxHealth(sceneHealthManager.healthScene);
        }
    }

    void Update()
    {
        // The player's world position plus offset is turned into screen pixels through the main
        // camera.
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(playerTransform.position + offset);
        healthBarSlider.transform.position = screenPosition;

        if (sceneHealthManager != null)
        {
            // Runs every frame, so health set on the slider by other scripts lasts only until the
            // next Update while a manager is found.
            SetHealth(sceneHealthManager.healthScene);

            Debug.Log("Updating health bar: " + sceneHealthManager.healthScene);
        }
    }

    public void SetHealth(int health)
    {
        healthBarSlider.value = health;
    }

    public void SetMaxHealth(int maxHealth)
    {
        healthBarSlider.maxValue = maxHealth;
        healthBarSlider.value = maxHealth;
    }
}
