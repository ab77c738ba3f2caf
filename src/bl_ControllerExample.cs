using UnityEngine;

public class bl_ControllerExample : MonoBehaviour
{
    [SerializeField]private float Speed = 5.0f;
    [SerializeField]private bl_Joystick Joystick;

    void Update()
    {
        //some example of joystick input reading
        // The joystick's vertical axis drives z, not y, and Translate moves in local space scaled
        // per second.
        Vector3 translation = new Vector3(Joystick.Horizontal, 0, Joystick.Vertical) * Time.deltaTime * Speed;
        transform.Translate(translation);
    }
}
