/*
 * Deals 1 damage to the SceneHealthManager of any Player-tagged collider entering this trigger,
 * and logs an error instead when that object has none.
 */
using UnityEngine;

public class Hazard : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Collision detected with: " + other.gameObject.name);
        if (other.CompareTag("Player"))
        {
            // GetComponent looks only on the collider's own object, not its parents.
            SceneHealthManager sceneHealthManager = other.GetComponent<SceneHealthManager>();
            if (sceneHealthManager != null)
            {
                Debug.Log("awok");
                sceneHealthManager.TakeDamage(1);
            }
            else
            {
                Debug.LogError("SceneHealthManager component not found on player.");
            }
        }
    }
}
