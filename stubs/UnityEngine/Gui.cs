// Stand-in for the Unity engine: the immediate-mode GUI and the input. Controls record what they
// draw for the host to print; Input holds what the host's commands set for the frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUISkin : Object { }

    public sealed class GUIContent
    {
        public string text;
        public Texture image;
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }

    /// <summary>What one control drew, with its rect on the screen.</summary>
    public sealed class GuiItem
    {
        public string kind;
        public Rect rect;
        public string text;
        public Texture image;

        public override string ToString()
        {
            string s = kind + " " + rect;
            if (text != null) s += " \"" + text.Replace("\n", "\\n") + "\"";
            if (image != null) s += " [" + image.name + "]";
            return s;
        }
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
        {
            GUI.offsetX = pivot.x + (GUI.offsetX - pivot.x) * scale.x;
            GUI.offsetY = pivot.y + (GUI.offsetY - pivot.y) * scale.y;
            GUI.scaleX *= scale.x;
            GUI.scaleY *= scale.y;
        }
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static readonly List<GuiItem> items = new List<GuiItem>();
        internal static bool clickTaken;
        // GUI.matrix as a scale and an offset, and the groups as offsets and clip rects.
        internal static float scaleX, scaleY, offsetX, offsetY;
        static readonly Stack<KeyValuePair<Vector2, Rect>> groups = new Stack<KeyValuePair<Vector2, Rect>>();

        internal static void Reset()
        {
            scaleX = scaleY = 1;
            offsetX = offsetY = 0;
            groups.Clear();
        }

        static Vector2 GroupOffset { get { return groups.Count == 0 ? Vector2.zero : groups.Peek().Key; } }

        static Rect OnScreen(Rect r)
        {
            Vector2 o = GroupOffset;
            return new Rect(offsetX + (r.x + o.x) * scaleX, offsetY + (r.y + o.y) * scaleY, r.width * scaleX, r.height * scaleY);
        }

        static Rect Clip { get { return groups.Count == 0 ? new Rect(0, 0, Screen.width, Screen.height) : groups.Peek().Value; } }

        /// <summary>Records the control where it falls inside its groups; null where it is clipped away.</summary>
        static GuiItem Draw(string kind, Rect r, string text, Texture image)
        {
            Rect s = OnScreen(r);
            if (!s.Overlaps(Clip)) return null;
            GuiItem item = new GuiItem { kind = kind, rect = s, text = text, image = image };
            items.Add(item);
            return item;
        }

        public static void BeginGroup(Rect r)
        {
            Vector2 o = GroupOffset;
            Rect s = OnScreen(r), clip = Clip;
            float x = System.Math.Max(s.x, clip.x), y = System.Math.Max(s.y, clip.y);
            float w = System.Math.Min(s.x + s.width, clip.x + clip.width) - x;
            float h = System.Math.Min(s.y + s.height, clip.y + clip.height) - y;
            groups.Push(new KeyValuePair<Vector2, Rect>(new Vector2(o.x + r.x, o.y + r.y), new Rect(x, y, System.Math.Max(w, 0), System.Math.Max(h, 0))));
        }

        public static void EndGroup() { groups.Pop(); }

        public static void Box(Rect r, string text) { Draw("Box", r, text, null); }
        public static void Box(Rect r, Texture image) { Draw("Box", r, null, image); }
        public static void Label(Rect r, GUIContent content) { Draw("Label", r, content.text, content.image); }

        public static bool Button(Rect r, string text) { return Pressed(Draw("Button", r, text, null)); }
        public static bool Button(Rect r, Texture image) { return Pressed(Draw("Button", r, null, image)); }

        /// <summary>True in the frame in which a click is released inside it; the first button there takes it.</summary>
        static bool Pressed(GuiItem item)
        {
            if (item == null || clickTaken || !Input.GetMouseButtonUp(0)) return false;
            float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
            if (!item.rect.Contains(x, y) || !Clip.Contains(x, y)) return false;
            clickTaken = true;
            return true;
        }

        public static string TextArea(Rect r, string text, int maxLength)
        {
            // Typed text replaces the whole string in this stub, where Unity's TextArea edits the
            // text at the cursor from key events.
            if (Input.typed != null) { text = Input.typed; Input.typed = null; }
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            Draw("TextArea", r, text, null);
            return text;
        }
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;
        static bool mouseDown, mouseHeld, mouseUp;
        static Touch touch;
        static KeyCode key;
        /// <summary>Text typed by the player, taken by the next TextArea.</summary>
        public static string typed;

        /// <summary>
        /// Only button 0 can ever read as down, held or up in this stub; Unity reports buttons 1
        /// and 2 as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        /// <summary>
        /// The index is ignored and any index returns the one touch the host set, where Unity
        /// throws for an index at or beyond touchCount.
        /// </summary>
        public static Touch GetTouch(int index) { return touch; }
        public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && key == k; }

        /// <summary>The host sets the next frame's input; x and y are screen pixels from the bottom-left.</summary>
        public static void SetMouse(bool down, bool held, bool up, float x, float y)
        {
            mouseDown = down; mouseHeld = held; mouseUp = up;
            mousePosition = new Vector3(x, y, 0);
        }

        public static void SetTouch(int count, TouchPhase phase, float x, float y)
        {
            touchCount = count;
            touch = new Touch { phase = phase, position = new Vector2(x, y) };
        }

        public static void SetKey(KeyCode k) { key = k; }
    }
}
