/*
 * Extension method that turns the screen position of a touch, or of the mouse when that touch is
 * absent, into a position in the canvas's space.
 */
using UnityEngine;

public static class bl_JoystickUtils
{
    public static Vector3 TouchPosition(this Canvas _Canvas, int touchID)
    {
        Vector3 wp = Vector3.zero;
        // The finger touchID while it is on the screen, else the mouse.
        Vector3 screenPos = Input.touchCount > touchID ? (Vector3)Input.GetTouch(touchID).position : Input.mousePosition;
        // An overlay canvas works in screen pixels, so the point is used as it is.
        if (_Canvas.renderMode == RenderMode.ScreenSpaceOverlay) {wp = screenPos;}
        else if (_Canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            Vector2 anchoredPosition;
            // For a camera canvas, the point goes into canvas-local space through the canvas
            // camera and then to world space; other render modes return zero.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_Canvas.transform as RectTransform, screenPos, _Canvas.worldCamera, out anchoredPosition);
            wp = _Canvas.transform.TransformPoint(anchoredPosition);
        }
        return wp;
    }
}
