using UnityEngine;

public static class CanvasPositioningExtensions
{
    /// <summary>
    /// Where Camera.main sees a world point on the canvas, measured from the canvas centre, so it
    /// can be set as an anchoredPosition. Example: the viewport centre gives (0, 0).
    /// </summary>
    public static Vector3 WorldToCanvasPosition(this Canvas canvas, Vector3 worldPosition)
    {
        Vector3 viewport = Camera.main.WorldToViewportPoint(worldPosition);
        Vector2 size = canvas.GetComponent<RectTransform>().sizeDelta;
        return new Vector3((viewport.x - 0.5f) * size.x, (viewport.y - 0.5f) * size.y, 0);
    }
}
