// Stand-in for the engine's immediate-mode GUI (UnityEngine): nothing is rendered; each frame's
// drawing is recorded (texture names, text, rects on the screen) for the start's `screen`, and a
// button or toggle answers true for the first control drawn in the frame whose rect holds that
// frame's click. Written from the scripts' calls; only the members they use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold }

    public enum TextAnchor { MiddleCenter, MiddleRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
    }

    /// <summary>One thing a frame drew: kind, picture, text, rect on the screen and turn.</summary>
    public class Drawing
    {
        public string kind, texture, text;
        public Rect rect;
        public float angle;

        public override string ToString()
        {
            return kind + " " + (texture ?? "-") + " " + rect + (string.IsNullOrEmpty(text) ? "" : " \"" + text.Replace("\n", "\\n") + "\"")
                + (angle == 0 ? "" : " turned " + angle.ToString("0.#"));
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        /// <summary>What the last frame drew, in order.</summary>
        public static readonly List<Drawing> drawn = new List<Drawing>();
        /// <summary>This frame's tap, counted from the top left; the start sets it.</summary>
        public static Vector2? click;
        static Vector2 offset;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        internal static void BeginFrame()
        {
            drawn.Clear();
            matrix = Matrix4x4.identity;
            offset = Vector2.zero;
            groups.Clear();
        }

        static Rect Draw(string kind, Rect r, Texture texture, string text)
        {
            r.x += offset.x;
            r.y += offset.y;
            float angle = (float)(Math.Atan2(matrix[1, 0], matrix[0, 0]) * 180 / Math.PI);
            drawn.Add(new Drawing { kind = kind, texture = texture == null ? null : texture.name, text = text, rect = r, angle = angle });
            return r;
        }

        static bool Clicked(Rect r)
        {
            if (click == null || !r.Contains(click.Value))
                return false;
            click = null;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, image, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, style.normal.background, text); }
        public static void Box(Rect position, string text, GUIStyle style) { Draw("box", position, style.normal.background, text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Draw("button", position, style.normal.background, text)); }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            return Clicked(Draw("toggle", position, style.normal.background, text)) ? !value : value;
        }

        /// <summary>Later rects count from the group's corner until EndGroup.</summary>
        public static void BeginGroup(Rect position, GUIStyle style)
        {
            Rect r = Draw("group", position, style.normal.background, null);
            groups.Push(offset);
            offset = new Vector2(r.x, r.y);
        }

        public static void EndGroup() { offset = groups.Pop(); }
    }

    public static class GUIUtility
    {
        /// <summary>Turns later drawing by angle degrees, clockwise, about the pivot.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            double a = angle * Math.PI / 180;
            Matrix4x4 m = Matrix4x4.identity;
            m[0, 0] = m[1, 1] = (float)Math.Cos(a);
            m[1, 0] = (float)Math.Sin(a);
            m[0, 1] = -m[1, 0];
            m[0, 3] = pivot.x - m[0, 0] * pivot.x - m[0, 1] * pivot.y;
            m[1, 3] = pivot.y - m[1, 0] * pivot.x - m[1, 1] * pivot.y;
            GUI.matrix = m * GUI.matrix;
        }
    }
}
