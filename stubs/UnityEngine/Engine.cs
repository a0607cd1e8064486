// A plain stand-in for the Unity engine: time, input, physics, sound, drawing, the screen and the
// stored preferences, with only the members that src/ and game/Program.cs call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // Each frame is 1/60 s of game time.
        public static float deltaTime = 1f / 60f;
        public static float time;
    }

    public enum KeyCode { None, DownArrow, Space, Escape }

    public static class Input
    {
        // The key pressed in this frame.
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest collider on a live, active object whose box, centred on its position and
        // sized by its scale, the ray meets within maxDistance. A ray that starts inside a box
        // doesn't hit it, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider c in Object.scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider>()).Where(c => c != null))
            {
                Vector3 p = c.transform.position, s = c.transform.localScale * 0.5f;
                // Along an axis the ray doesn't move on, the division by zero gives infinities
                // that keep or drop the box as the origin lies within it or not.
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                foreach ((float o, float d, float lo, float hi) in new[] { (origin.x, direction.x, p.x - s.x, p.x + s.x), (origin.y, direction.y, p.y - s.y, p.y + s.y), (origin.z, direction.z, p.z - s.z, p.z + s.z) })
                {
                    enter = Math.Max(enter, Math.Min((lo - o) / d, (hi - o) / d));
                    exit = Math.Min(exit, Math.Max((lo - o) / d, (hi - o) / d));
                }
                if (enter >= 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Animator : Component
    {
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1f;

        public void Play() { Console.WriteLine(gameObject.name + ": Play"); }
        public void Pause() { Console.WriteLine(gameObject.name + ": Pause"); }
        public void UnPause() { Console.WriteLine(gameObject.name + ": UnPause"); }
    }

    public static class Gizmos
    {
        public static Color color;
        // Each line drawn, with its colour.
        public static List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            lines.Add((from, to, color));
        }
    }

    public static class GUI
    {
        // The text of each box and button of the frame, buttons in brackets.
        public static List<string> screen = new List<string>();
        // The label of the button clicked in this frame.
        public static string clicked;

        public static void Box(Rect position, string text)
        {
            screen.Add(text);
        }

        public static bool Button(Rect position, string text)
        {
            screen.Add("[" + text + "]");
            return text == clicked;
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public static class PlayerPrefs
    {
        // The values are kept in this file in the working directory, one "key=value" a line.
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            return File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=', 2)).ToDictionary(kv => kv[0], kv => kv[1]) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return int.Parse(Read()[key]);
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value.ToString();
            File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
