// Stand-in for the Unity engine (UnityEngine), which is the game's host and is not rebuilt here: only
// the members that game.cs calls, plus the few that a host sets or reads to drive them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class AudioSource
    {
    }

    public class Texture2D
    {
    }

    public class GameObject
    {
        public string name;

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class GUIStyle
    {
        public string name;
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public struct Vector3
    {
        public float x;

        public float y;

        public float z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // Rotation is not modelled: game.cs only passes the identity.
    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    // Only the parts a GUI matrix without rotation uses: the x and y scale (m00, m11) and
    // translation (m03, m13).
    public struct Matrix4x4
    {
        public float m00;

        public float m11;

        public float m03;

        public float m13;

        public static readonly Matrix4x4 identity = TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { m00 = s.x, m11 = s.y, m03 = pos.x, m13 = pos.y };
        }
    }

    public struct Rect
    {
        public float x;

        public float y;

        public float width;

        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector3 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public static class GUI
    {
        // One thing drawn in a frame: kind is "label", "button" or "texture"; text is a label's
        // text or a button's style name; rect is in screen pixels.
        public class Drawn
        {
            public string kind;

            public string text;

            public Rect rect;
        }

        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static int depth;

        // What was drawn since the host last cleared it.
        public static readonly List<Drawn> drawn = new List<Drawn>();

        private static Rect Draw(string kind, string text, Rect position)
        {
            Rect rect = new Rect(matrix.m00 * position.x + matrix.m03, matrix.m11 * position.y + matrix.m13, matrix.m00 * position.width, matrix.m11 * position.height);
            drawn.Add(new Drawn { kind = kind, text = text, rect = rect });
            return rect;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw("label", text, position);
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            Rect rect = Draw("button", style.name, position);
            return Input.clickPoint.HasValue && rect.Contains(Input.clickPoint.Value);
        }

        public static void DrawTexture(Rect position, Texture2D image)
        {
            Draw("texture", "", position);
        }
    }

    public static class Screen
    {
        public static int width;

        public static int height;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        // The keys the host holds down in this frame.
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        // The host's click in this frame, in screen pixels from the top left, or null.
        public static Vector3? clickPoint;

        public static bool GetKey(KeyCode key)
        {
            return keysHeld.Contains(key);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        // The host's frame length.
        public static float unscaledDeltaTime;

        public static float deltaTime
        {
            get
            {
                return unscaledDeltaTime * timeScale;
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel;

        // Each level load, for the host to rebuild the scene.
        public static readonly List<int> loads = new List<int>();

        // Each address opened; there is no browser here.
        public static readonly List<string> openedURLs = new List<string>();

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            loads.Add(index);
        }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }
}
