/*
 * Moves its object along its own x axis at moveSpeed units per second.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float moveSpeed = 7f;

    void Update()
    {
        transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
    }
}
