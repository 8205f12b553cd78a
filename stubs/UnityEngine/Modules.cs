// A stand-in for the Unity engine: time, input, screen, camera, sound, 2D colliders, gizmos, UI and
// scenes, with only the members that the game's scripts and its host (example/) call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static readonly float deltaTime = 1f / 60f;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        // The host's side: the value held for an axis.
        public static void SetAxis(string axisName, float value) => axes[axisName] = Mathf.Clamp(value, -1f, 1f);
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool isQuitting { get; private set; }

        public static void Quit() => isQuitting = true;
    }

    public static class Gizmos
    {
        // The sphere centres drawn in the current frame.
        public static readonly List<Vector3> drawn = new List<Vector3>();

        public static void DrawSphere(Vector3 center, float radius) => drawn.Add(center);
    }

    // An orthographic camera, looking along z, unrotated.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x - Screen.width / 2f) * unitsPerPixel,
                               c.y + (point.y - Screen.height / 2f) * unitsPerPixel, c.z + point.z);
        }

        internal bool Sees(Vector3 point) =>
            MathF.Abs(point.x - transform.position.x) <= orthographicSize * Screen.width / Screen.height &&
            MathF.Abs(point.y - transform.position.y) <= orthographicSize;
    }

    public class SpriteRenderer : Component
    {
        public bool isVisible => Host.Live<Camera>().Any(c => c.Sees(transform.position));
    }

    public class AudioSource : Behaviour
    {
        public float clipLength;
        bool playing;
        float playedAt;

        public bool isPlaying => playing && Time.time - playedAt < clipLength;

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
            Debug.Log(gameObject.name + ": sound plays");
        }

        public void Stop()
        {
            playing = false;
            Debug.Log(gameObject.name + ": sound stops");
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => new Bounds(transform.position, size);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's side: the build settings, a scene's builder under its name.
        public static readonly Dictionary<string, Action> buildSettings = new Dictionary<string, Action>();
        internal static string pending;

        // The scene replaces the current one at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            if (buildSettings.ContainsKey(sceneName))
                pending = sceneName;
            else
                Console.WriteLine("Error: scene '" + sceneName + "' is not in the build settings and can't be loaded");
        }
    }
}
