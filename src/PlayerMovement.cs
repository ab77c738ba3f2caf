/*
 * Moves the player from one direction vector fed by both the public MoveX methods and the WASD
 * keys, at the speed stored under "Speed" in PlayerPrefs; the animator flags and sprite flip
 * follow that vector.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed;
    private Vector2 dir;
    private Animator animator;
    private bool isWASDPressed = false;

    void Start()
    {
        moveSpeed = PlayerPrefs.GetInt("Speed", 1);
        animator = GetComponent<Animator>();
    }

    public void MoveUp()
    {
        dir.y = 1;
    }

    public void MoveDown()
    {
        dir.y = -1;
    }

    public void MoveLeft()
    {
        dir.x = -1;
    }

    public void MoveRight()
    {
        dir.x = 1;
    }

    public void StopMovement()
    {
        dir = Vector2.zero;
    }

    void Update()
    {
        // Read every frame, so a stored change applies at once and any inspector value is
        // overwritten; a missing key gives 1.
        moveSpeed = PlayerPrefs.GetInt("Speed", 1);

        // Keyboard movement is read afresh each frame, so a released key's axis does not linger.
        if (isWASDPressed)
        {
            dir = Vector2.zero;
        }

        // W is checked before S and A before D, so holding both keys of a pair picks W or A.
        if (Input.GetKey(KeyCode.W))
        {
            MoveUp();
            isWASDPressed = true;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            MoveDown();
            isWASDPressed = true;
        }

        if (Input.GetKey(KeyCode.A))
        {
            MoveLeft();
            isWASDPressed = true;
        }
        else if (Input.GetKey(KeyCode.D))
        {
            MoveRight();
            isWASDPressed = true;
        }

        // Only after keyboard use does releasing every key clear dir; a direction set by the MoveX
        // methods alone stays until StopMovement.
        if (!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D) && isWASDPressed)
        {
            StopMovement();
            isWASDPressed = false;
        }

        if (dir != Vector2.zero)
        {
            // Input (1, 1) becomes about (0.71, 0.71), so diagonals are no faster than straight
            // moves.
            dir.Normalize();
        }

        transform.Translate(dir * moveSpeed * Time.deltaTime);

        animator.SetBool("IsRunningLeft", dir.x < 0);
        animator.SetBool("IsRunningRight", dir.x > 0);
        animator.SetBool("IsRunningUp", dir.y > 0);
        animator.SetBool("IsRunningDown", dir.y < 0);

        if (dir.x < 0)
        {
            // A negative x scale mirrors the sprite to face left; with no horizontal motion the
            // last facing is kept.
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (dir.x > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
