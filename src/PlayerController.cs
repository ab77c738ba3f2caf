/*
 * Remembers the last horizontal direction pressed and, on Punch, spawns the attack prefab
 * attackDistance units that way; with no horizontal input the previous facing is kept.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject meleeAttackPrefab;
    public Transform attackPoint;
    public float attackDistance = 1f;

    private Vector2 facingDirection = Vector2.right;

    void Update()
    {
        if (Input.GetAxisRaw("Horizontal") > 0)
        {
            facingDirection = Vector2.right;
        }
        else if (Input.GetAxisRaw("Horizontal") < 0)
        {
            facingDirection = Vector2.left;
        }
    }

    public void Punch()
    {
        // At (2, 0) facing left with attackDistance 1, the attack appears at (1, 0).
        Vector3 spawnPosition = transform.position + (Vector3)facingDirection * attackDistance;

        if (meleeAttackPrefab != null)
        {
            Instantiate(meleeAttackPrefab, spawnPosition, Quaternion.identity);
            Debug.Log("Punch attack initiated.");
        }
    }
}
