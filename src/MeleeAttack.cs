/*
 * A hitbox that damages any Rock it touches and destroys itself on its first trigger contact with
 * any collider, rock or not.
 */
using UnityEngine;

public class MeleeAttack : MonoBehaviour
{
    public int damage = 1;

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Melee attack collided with: " + other.name);
        Rock rock = other.GetComponent<Rock>();
        if (rock != null)
        {
            Debug.Log("Rock detected, applying damage.");
            rock.TakeDamage(damage);
        }
        
        Destroy(gameObject);
    }
}
