using UnityEngine;

public class bl_ControllerExample : MonoBehaviour
{
    [SerializeField]private float Speed = 5.0f;
    [SerializeField]private bl_Joystick Joystick;

    void Update()
    {
        //some example of joystick input reading
        float v = Joystick.Vertical;
        // The joystick's vertical axis drives z, not y, and Translate moves in local space scaled
        // per second.
        Vector3 cc = new Vector3(Joystick.Horizontal, 0, v) * Time.deltaTime * Speed;
        transform.Translate(cc);
    }
}
