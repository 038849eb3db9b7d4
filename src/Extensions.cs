using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// Draws a cross of the given size centred on the point, in the scene view only.
    /// </summary>
    public static void DrawCrossAtPosition(this Vector3 position, float size)
    {
        Vector3 halfX = Vector3.right * (size * 0.5f);
        Vector3 halfY = Vector3.up * (size * 0.5f);
        Debug.DrawLine(position - halfX, position + halfX, Color.white);
        Debug.DrawLine(position - halfY, position + halfY, Color.white);
    }

    /// <summary>
    /// Straight-line distance between two colours in RGB; alpha is ignored.
    /// </summary>
    public static float DistanceToColor(this Color color, Color other)
    {
        Vector3 difference = new Vector3(color.r - other.r, color.g - other.g, color.b - other.b);
        return difference.magnitude;
    }
}
