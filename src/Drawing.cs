/*
 * Draws straight lines in immediate-mode GUI by stretching and rotating one shared 1x1 texture.
 * The overloads fill in GUI.contentColor and a width of 1, and the Rect form runs from (x, y) to
 * (x + width, y + height).
 */
using UnityEngine;

public class Drawing
{
	public static Texture2D lineTex;
 
	public static void DrawLine(Rect rect)  { DrawLine(rect, GUI.contentColor, 1.0f); }
    public static void DrawLine(Rect rect, Color color)  { DrawLine(rect, color, 1.0f); }
    public static void DrawLine(Rect rect, float width)  { DrawLine(rect, GUI.contentColor, width); }
    public static void DrawLine(Rect rect, Color color, float width)  { DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB)  { DrawLine(pointA, pointB, GUI.contentColor, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color)  { DrawLine(pointA, pointB, color, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width)  { DrawLine(pointA, pointB, GUI.contentColor, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
    {
        Matrix4x4 matrix = GUI.matrix;
        // The texture is created on first use, and again if it has been destroyed.
        if (!lineTex) { lineTex = new Texture2D(1, 1); }
        Color savedColor = GUI.color;
        GUI.color = color;
        // calculate angle and length
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);
        // Vector3.Angle is unsigned, so the sign comes from the y order: from (0,0) to (10,10) the
        // angle is 45, from (0,10) to (10,0) it is -45.
        if (pointA.y > pointB.y) { angle = -angle; }
        // The unit rect is scaled to length by width around a pivot half a unit down, so the line
        // thickens about its centre.
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
        // Both pivot calls changed GUI.matrix; restoring it and the colour keeps later GUI drawing
        // unaffected.
        GUI.matrix = matrix;
        GUI.color = savedColor;
    }
}
