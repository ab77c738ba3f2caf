/*
 * Keeps the player's power, speed, health and point totals, stores them in PlayerPrefs under the
 * keys "Power", "Speed", "Health" and "TotalPoints", and writes them into optional UI Text fields.
 * Start loads the saved values, refreshes the texts and hooks the save button. Each Add method
 * changes one stat, saves it at once and refreshes the texts. The Move methods only set a
 * direction, which Update applies each frame to the object tagged Player, scaled by speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    public int power;
    public int speed;
    public int health; 
    public int totalPoints;
    public Text powerText;
    public Text speedText;
    public Text healthText;
    public Text totalPointsText;
    public Button saveButton;
    /// <summary>
    /// Direction set by the Move and Stop methods and read by Update; zero means no movement.
    /// </summary>
    Vector2 dir;

    /// <summary>
    /// Assigned in Awake, so other scripts can use it from their own Start; if several instances
    /// exist, the last one to wake replaces the others.
    /// </summary>
    public static PlayerStats Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Loading must come before the display update, or the texts would show inspector values
        // instead of saved ones.
        LoadPlayerStats(); // Muat stats saat mulai
        UpdateStatsDisplay(); // Perbarui tampilan stats
        if (saveButton != null)
        {
            saveButton.onClick.AddListener(SavePlayerStats); // Tambahkan listener untuk tombol save
        }
    }

    // Fungsi untuk menyimpan statistik pemain ke PlayerPrefs
    public void SavePlayerStats()
    {
        PlayerPrefs.SetInt("Power", power);
        PlayerPrefs.SetInt("Speed", speed);
        PlayerPrefs.SetInt("Health", health);
        PlayerPrefs.SetInt("TotalPoints", totalPoints);
        PlayerPrefs.Save();
        Debug.Log("Player stats saved.");
    }

    // Fungsi untuk memindahkan player ke atas
    public void MoveUp()
    {
        dir = Vector2.up;
    }

    // Fungsi untuk memindahkan player ke bawah
    public void MoveDown()
    {
        dir = Vector2.down;
    }

    // Fungsi untuk memindahkan player ke kiri
    public void MoveLeft()
    {
        dir = Vector2.left;
    }

    // Fungsi untuk memindahkan player ke kanan
    public void MoveRight()
    {
        dir = Vector2.right;
    }

    // Fungsi untuk menghentikan pergerakan player
    public void StopMovement()
    {
        dir = Vector2.zero;
    }

    /// <summary>
    /// Changes the fields only; nothing is stored or shown until SavePlayerStats or
    /// UpdateStatsDisplay runs.
    /// </summary>
    public void SetStats(int newPower, int newSpeed, int newHealth)
    {
        power = newPower;
        speed = newSpeed;
        health = newHealth;

    }

    public void AddPoints(int points)
    {
        // Values are not clamped, so negative points subtract: with 5 points, AddPoints(3) stores
        // and shows 8, and AddPoints(-10) gives -3.
        totalPoints += points;
        PlayerPrefs.SetInt("TotalPoints", totalPoints);
        PlayerPrefs.Save();
        UpdateStatsDisplay();
        Debug.Log("TotalPoints: " + totalPoints);
    }

    public void AddPower(int powerPoints)
    {
        power += powerPoints;
        PlayerPrefs.SetInt("Power", power);
        PlayerPrefs.Save();
        UpdateStatsDisplay();
        Debug.Log("Power: " + power);
    }

    public void AddSpeed(int speedPoints)
    {
        speed += speedPoints;
        PlayerPrefs.SetInt("Speed", speed);
        PlayerPrefs.Save();
        UpdateStatsDisplay();
        Debug.Log("Speed: " + speed);
    }

    public void AddHealth(int healthPoints)
    {
        health += healthPoints;
        PlayerPrefs.SetInt("Health", health);
        PlayerPrefs.Save();
        UpdateStatsDisplay();
        Debug.Log("Health: " + health);
    }

    public void LoadPlayerStats()
    {
        power = PlayerPrefs.GetInt("Power", 0);
        // Speed falls back to 1 rather than 0, so with no save yet the player can still move; at 0
        // the translation in Update would be zero.
        speed = PlayerPrefs.GetInt("Speed", 1);
        health = PlayerPrefs.GetInt("Health", 0);
        totalPoints = PlayerPrefs.GetInt("TotalPoints", 0);
        Debug.Log("Player stats loaded.");
    }

    public void UpdateStatsDisplay()
    {
        if (powerText != null)
        {
            powerText.text = "Power: " + power.ToString();
        }
        if (speedText != null)
        {
            speedText.text = "Speed: " + speed.ToString();
        }
        if (healthText != null)
        {
            healthText.text = "Health: " + health.ToString();
        }
        if (totalPointsText != null)
        {
            totalPointsText.text = "Total Points: " + totalPoints.ToString();
        }
    }

    void Update()
    {
        if (dir != Vector2.zero)
        {
            // The distance per frame is direction times speed times frame time: speed 2 over a 0.5
            // second frame moves 1 unit.
            GameObject.FindGameObjectWithTag("Player").transform.Translate(dir * speed * Time.deltaTime);
        }
    }
}
