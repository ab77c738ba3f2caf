/*
 * Update turns a held mouse button into a stick direction no longer than 1, read through
 * Horizontal and Vertical. It must run every frame to catch the frame in which a press begins.
 */
using UnityEngine;

public class bl_Joystick : MonoBehaviour
{
    [SerializeField]private float Radius = 100f;
    [SerializeField]private Canvas m_Canvas;
    private Vector3 direction = Vector3.zero;
    private bool isPressed = false;
    private bool isDragging = false;

    void Update()
    {
        //the stick follows a press only when that press began within its radius
        Vector3 offset = m_Canvas.TouchPosition(0) - transform.position;
        bool pressed = Input.GetMouseButton(0);
        if (pressed && !isPressed)
        {
            isDragging = offset.magnitude <= Radius;
        }
        isPressed = pressed;
        if (!pressed)
        {
            isDragging = false;
        }

        if (offset.magnitude > Radius)
        {
            offset = offset.normalized * Radius;
        }
        // With Radius 100, an offset of (250, 0) is clamped to (100, 0) and gives Horizontal 1,
        // while (50, 0) gives 0.5.
        direction = isDragging ? offset / Radius : Vector3.zero;
    }

    public float Horizontal { get { return direction.x; } }

    public float Vertical { get { return direction.y; } }
}
