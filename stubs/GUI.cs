// Stand-in for Unity's immediate-mode GUI (part of the host engine, not rebuilt here). Nothing is
// drawn: each frame's items are recorded in Engine.Drawn, in GUI pixels with a top-left origin,
// so that the start can print them and find the buttons to click.
using System.Collections.Generic;

namespace UnityEngine {
    public class GUIStyle {
        public float fixedWidth;
    }

    public class GUISkin : Object {
        public GUIStyle verticalScrollbar = new GUIStyle();
        public GUIStyle verticalScrollbarThumb = new GUIStyle();
    }

    public class GuiItem {
        public string Kind, Label;
        public Rect Rect;
        public bool Greyed;
        public override string ToString() => Kind + " " + Rect + " \"" + Label + "\"" + (Greyed ? " greyed" : "");
    }

    public static class GUI {
        public static bool enabled = true;
        static GUISkin current;
        static readonly GUISkin fallback = new GUISkin();
        public static GUISkin skin { get => current ?? fallback; set => current = value; }
        static readonly Stack<(Vector2 offset, Rect clip)> views = new Stack<(Vector2, Rect)>();
        // The press that a button took this frame is used up, as Unity uses up the event.
        static bool used;

        internal static void Begin() {
            Engine.Drawn.Clear();
            views.Clear();
            used = false;
        }

        static bool Item(string kind, Rect r, string label, bool pressed) {
            if (views.Count > 0) {
                var (offset, clip) = views.Peek();
                r = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
                if (!clip.Contains(r.center)) {
                    return false;
                }
            }
            Engine.Drawn.Add(new GuiItem { Kind = kind, Rect = r, Label = label, Greyed = !enabled });
            Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if (!pressed || !enabled || used || !r.Contains(mouse)) {
                return false;
            }
            return used = true;
        }

        public static bool Button(Rect position, string text) => Item("Button", position, text, Input.GetMouseButtonDown(0));
        public static bool Button(Rect position, Texture image) => Item("Button", position, image?.name, Input.GetMouseButtonDown(0));
        public static bool RepeatButton(Rect position, Texture image) => Item("RepeatButton", position, image?.name, Input.GetMouseButton(0));
        public static void Box(Rect position, string text) => Item("Box", position, text, false);
        public static void Label(Rect position, string text) => Item("Label", position, text, false);
        public static void DrawTexture(Rect position, Texture image) => Item("Texture", position, image?.name, false);

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
            views.Push((new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y), position));
            return scrollPosition;
        }

        public static void EndScrollView() => views.Pop();
    }
}
