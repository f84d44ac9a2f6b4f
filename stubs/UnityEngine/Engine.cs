/*
 * Stand-in for the Unity engine's other modules (animation, audio, lights, cameras, rendering,
 * text, input, time, application, cursor, debug), not the engine itself: each part holds what the
 * game's scripts set on it, with only the members they call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f, volume = 1f;
        public bool ignoreListenerPause;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, farClipPlane = 1000f;

        internal bool Sees(Vector3 point)
        {
            var toPoint = point - transform.position;
            return toPoint.magnitude <= farClipPlane && Vector3.Angle(transform.forward, toPoint) <= fieldOfView / 2;
        }
    }

    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool isVisible { get; internal set; }
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static Shader Find(string name) => Host.shaders.Contains(name) ? new Shader { name = name } : null;
        public static int PropertyToID(string name) => ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count + 1;
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Shader shader { get; }
        public Texture mainTexture { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var v) ? v : 0f;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class MovieTexture : Texture
    {
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public enum KeyCode
    {
        None, Return, Escape, Tab, KeypadEnter, UpArrow, DownArrow, F, I, P, F1, F5
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouse = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool anyKeyDown => down.Count > 0 || mouse.Count > 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouse.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
    }

    public static class Time
    {
        public static float time => (float)Host.now;
        public static float deltaTime { get; internal set; } = Host.FrameTime;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Host.RequestLoad(index);
        public static void Quit() => Host.Quit = true;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.Add(message?.ToString());
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Host.RequestLoad(Host.SceneIndex(sceneName), operation);
            return operation;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        public bool isStopped { get; private set; }
        public Vector3 velocity { get; private set; }
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            hasPath = false;
            return true;
        }

        internal void Move(float dt)
        {
            velocity = Vector3.zero;
            if (!enabled || isStopped || !hasPath || !gameObject.activeInHierarchy) return;
            var toGo = destination - transform.position;
            if (toGo.magnitude <= speed * dt)
            {
                transform.position = destination;
                hasPath = false;
                return;
            }
            velocity = toGo.normalized * speed;
            transform.position = transform.position + velocity * dt;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}
