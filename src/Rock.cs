using UnityEngine;

public class Rock : MonoBehaviour
{
    public int health = 10; // Batu memiliki 10 HP
    public RockHealthUI healthUI; // Referensi ke script healthUI

    public void TakeDamage(int damage)
    {
        // Health can go below zero; any value at or under 0 breaks the rock.
        health -= damage;
        Debug.Log("Rock health: " + health);

        if (health <= 0)
        {
            // Hancurkan healthBar sebelum menghancurkan batu
            if (healthUI != null)
            {
                // The bar lives on the canvas, not under the rock, so it stays unless destroyed
                // here.
                healthUI.DestroyHealthBar();
            }
            Destroy(gameObject); // Hancurkan batu jika HP <= 0
        }
    }
}
