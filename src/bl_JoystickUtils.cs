using UnityEngine;

public static class bl_JoystickUtils
{
    public static Vector3 TouchPosition(this Canvas _Canvas, int touchID)
    {
        Vector3 wp = Vector3.zero;
        // In overlay mode the screen position is used directly; any other mode, such as World
        // Space, returns Vector3.zero.
        if (_Canvas.renderMode == RenderMode.ScreenSpaceOverlay) {wp = Input.mousePosition;}
        else if (_Canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            Vector2 anchoredPosition;
            Vector3 screenPos = Input.mousePosition;
            // Converts the screen point to canvas-local space through the canvas camera, then to
            // world space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_Canvas.transform as RectTransform, screenPos, _Canvas.worldCamera, out anchoredPosition);
            wp = _Canvas.transform.TransformPoint(anchoredPosition);
        }
        return wp;
    }
}
