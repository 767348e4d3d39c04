// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; each label, button and
// texture of the frame is recorded with the angle that GUI.matrix turns it by, and a button
// answers the mouse going down inside it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
    }

    // one recorded draw: "label", "button" or "texture"
    public class GUIDraw
    {
        public string kind;
        public string text;
        public Rect rect;
        public Color color;
        public GUIStyle style;
        public float angle; // degrees that GUI.matrix turned the draw

        public override string ToString()
        {
            string s = string.Format("{0} \"{1}\" at ({2:0}, {3:0}, {4:0} x {5:0})", kind, text.Replace("\n", "\\n"), rect.x, rect.y, rect.width, rect.height);
            s = color.Equals(Color.white) ? s : s + " " + color;
            return Mathf.RoundToInt(angle) == 0 ? s : s + " turned " + Mathf.RoundToInt(angle);
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static int depth;
        public static List<GUIDraw> draws = new List<GUIDraw>();

        internal static void BeginFrame()
        {
            draws = new List<GUIDraw>();
            color = Color.white;
            matrix = Matrix4x4.identity;
            depth = 0;
        }

        static void Record(string kind, Rect r, string text, GUIStyle style)
        {
            draws.Add(new GUIDraw { kind = kind, text = text ?? "", rect = r, color = color, style = style,
                angle = MathF.Atan2(matrix.m10, matrix.m00) * 180f / MathF.PI });
        }

        static bool Clicked(Rect r)
        {
            Vector3 m = Input.mousePosition;
            // Unity's button reports a click when the mouse is released over it, and it maps the
            // mouse through GUI.matrix. Here the press itself counts, tested against the
            // untransformed rect, so a turned button answers where it would stand unturned, and
            // every overlapping button answers the same press.
            return Input.GetMouseButtonDown(0) && r.Contains(new Vector2(m.x, Screen.height - m.y));
        }

        public static void Label(Rect position, string text)
        {
            Record("label", position, text, null);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("label", position, text, style);
        }

        public static bool Button(Rect position, string text)
        {
            return Button(position, text, (GUIStyle)null);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", position, text, style);
            return Clicked(position);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Record("button", position, image == null ? "" : image.name, style);
            return Clicked(position);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("texture", position, image == null ? "" : image.name, null);
        }
    }

    public static class GUIUtility
    {
        // GUI.matrix becomes the matrix set, applied after a turn by angle degrees about the pivot
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            float a = angle * MathF.PI / 180f, cos = MathF.Cos(a), sin = MathF.Sin(a);
            float tx = pivotPoint.x - cos * pivotPoint.x + sin * pivotPoint.y;
            float ty = pivotPoint.y - sin * pivotPoint.x - cos * pivotPoint.y;
            Matrix4x4 m = GUI.matrix, r = m;
            r.m00 = m.m00 * cos + m.m01 * sin;
            r.m01 = m.m01 * cos - m.m00 * sin;
            r.m03 = m.m00 * tx + m.m01 * ty + m.m03;
            r.m10 = m.m10 * cos + m.m11 * sin;
            r.m11 = m.m11 * cos - m.m10 * sin;
            r.m13 = m.m10 * tx + m.m11 * ty + m.m13;
            GUI.matrix = r;
        }
    }
}
