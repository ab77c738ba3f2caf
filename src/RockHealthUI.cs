using UnityEngine;
using UnityEngine.UI;

public class RockHealthUI : MonoBehaviour
{
    public Slider healthSlider; // Slider UI untuk health bar
    public Rock rock; // Referensi ke script Rock
    public Vector3 offset; // Offset posisi agar UI muncul di atas atau samping batu

    void Start()
    {
        // Inisialisasi nilai kesehatan maksimal di slider
        if (rock != null)
        {
            // The rock's health when this Start runs becomes the full bar.
            healthSlider.maxValue = rock.health;
            healthSlider.value = rock.health;
        }
    }

    void Update()
    {
        // Once the rock is destroyed, Unity's null check makes this false and the bar stops
        // updating.
        if (rock != null)
        {
            // Posisikan health bar pada batu setiap frame
            Vector3 screenPos = Camera.main.WorldToScreenPoint(rock.transform.position + offset);
            // Screen pixels are assigned as the position, which lines up on a Screen Space Overlay
            // canvas.
            healthSlider.transform.position = screenPos;

            // Perbarui health bar berdasarkan nilai health batu
            healthSlider.value = rock.health;
        }
    }

    public void DestroyHealthBar()
    {
        // Hancurkan objek healthBar dari canvas
        Destroy(healthSlider.gameObject);
    }
}
