/*
 * Makes its object trail the Player-tagged object, looked up once in Start; if none exists then,
 * an error is logged and the camera never moves.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public float cameraSpeed;
    private Transform target;

    private void Start()
    {
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");

        if (playerObject != null)
        {
            target = playerObject.transform;
        }
        else
        {
            Debug.LogError("Player object with tag 'Player' not found.");
        }
    }

    private void Update()
    {
        if (target != null)
        {
            Vector3 position = new Vector3(target.position.x, target.position.y, -10);
            // With cameraSpeed 5 at 0.02 s per frame, the factor is 0.1, so the camera closes 10%
            // of the remaining gap each frame.
            transform.position = Vector3.Lerp(transform.position, position, cameraSpeed * Time.deltaTime);
        }
    }
}
