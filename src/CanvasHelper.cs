using UnityEngine;

public static class CanvasHelper
{
    /// <summary>
    /// Where a world position appears on a screen-space canvas, as seen by the main camera.
    /// </summary>
    public static Vector3 WorldToCanvasPosition(Canvas canvas, Vector3 worldPosition)
    {
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(worldPosition);
        screenPosition.z = canvas.transform.position.z;
        return screenPosition;
    }
}
