// A stand-in for the Unity engine: the immediate-mode GUI, with no renderer. It keeps what the
// last OnGUI pass drew, and the host clicks buttons by their text.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        // Stand-in only: one text drawn, with its rect on the real screen.
        public struct Shown
        {
            public string text;
            public Rect rect;
            public GUIStyle style;
            public bool isButton;
        }

        // Stand-in only: the texts of the last OnGUI pass, in the order drawn.
        public static readonly List<Shown> shown = new List<Shown>();
        internal static string theClick;
        static readonly Stack<Vector2> theGroups = new Stack<Vector2>();

        public static Matrix4x4 matrix = Matrix4x4.identity;

        // Stand-in only: in the next frame, the first button whose text starts with this is clicked.
        public static void Click(string text)
        {
            theClick = text;
        }

        internal static void BeginBehaviour()
        {
            matrix = Matrix4x4.identity;
            theGroups.Clear();
        }

        static Rect Draw(Rect position, string text, GUIStyle style, bool isButton)
        {
            Vector2 theGroup = theGroups.Count > 0 ? theGroups.Peek() : Vector2.zero;
            Vector3 theTopLeft = matrix.MultiplyPoint3x4(new Vector3(theGroup.x + position.x, theGroup.y + position.y, 0));
            Vector3 theBottomRight = matrix.MultiplyPoint3x4(new Vector3(theGroup.x + position.x + position.width, theGroup.y + position.y + position.height, 0));
            Rect theRect = new Rect(theTopLeft.x, theTopLeft.y, theBottomRight.x - theTopLeft.x, theBottomRight.y - theTopLeft.y);
            if (!string.IsNullOrEmpty(text))
            {
                shown.Add(new Shown { text = text, rect = theRect, style = style, isButton = isButton });
            }
            return theRect;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw(position, text, style, false);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw(position, text, style, true);
            if (theClick != null && text.StartsWith(theClick))
            {
                theClick = null;
                return true;
            }
            return false;
        }

        public static void BeginGroup(Rect position)
        {
            BeginGroup(position, string.Empty);
        }

        public static void BeginGroup(Rect position, string text)
        {
            Draw(position, text, null, false);
            Vector2 theGroup = theGroups.Count > 0 ? theGroups.Peek() : Vector2.zero;
            theGroups.Push(new Vector2(theGroup.x + position.x, theGroup.y + position.y));
        }

        public static void EndGroup()
        {
            theGroups.Pop();
        }

        // Draws the title, then the window's contents inside its rect.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Draw(clientRect, text, style, false);
            BeginGroup(clientRect);
            func(id);
            EndGroup();
            return clientRect;
        }
    }

    public class GUIStyle
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class AudioClip : Object
    {
    }

    // No audio output: playing a clip does nothing that can be heard.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void PlayDelayed(float delay)
        {
        }
    }
}
