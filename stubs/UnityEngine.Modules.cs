// Stand-in for the Unity engine (UnityEngine): time, saved settings, audio, animation, 2D physics
// components, camera and canvas, input, logging and the inspector attributes. Audio is a printing
// speaker; the game's art and audio are not part of the source, so clips and sprites are blank
// placeholders with a name. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float timeScale = 1;
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    /// <summary>Kept in memory, read from PlayerPrefs.txt beside the program at first use, written by Save().</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1] == "int"
                ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture))
            : new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) => Prefs.Remove(key);
        public static void DeleteAll() => Prefs.Clear();

        public static void Save() => File.WriteAllLines(file, Prefs.Select(p =>
            $"{p.Key}\t{(p.Value is int ? "int" : "float")}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            typeof(T) == typeof(AudioClip) ? (T)(Object)new AudioClip { name = path } : null;
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>The stand-in's speaker: playing a clip prints a line with its name and volume.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;

        public void Play()
        {
            if (!mute) PlayClipAtPoint(clip, transform.position, volume);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            if (clip != null && !AudioListener.pause) Console.WriteLine($"sound: {clip.name} (volume {volume:0.##})");
        }
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Keeps its state, triggers and bools. The host gives what Unity's animator controller would:
    /// which trigger or bool leads to which state, the animation events of each state (a method sent
    /// to the object's behaviours once the state has run for a time; a looping one repeats it), and
    /// the state machine behaviours of each state.
    /// </summary>
    public class Animator : Behaviour
    {
        public string state = "Idle";
        public List<(string condition, string state)> transitions = new List<(string, string)>();
        public List<(string state, float time, string method, bool loop)> events = new List<(string, float, string, bool)>();
        public List<(string state, StateMachineBehaviour behaviour)> behaviours = new List<(string, StateMachineBehaviour)>();
        List<string> triggers = new List<string>(), bools = new List<string>();
        float stateTime;
        bool entered;

        public void SetTrigger(string name) => triggers.Add(name);

        public void SetBool(string name, bool value)
        {
            bools.Remove(name);
            if (value) bools.Add(name);
        }

        public void Play(string stateName)
        {
            if (stateName != state || !entered) Switch(stateName);
        }

        void Switch(string next)
        {
            if (entered) Behaviours().ForEach(b => Engine.Guard(() => b.OnStateExit(this, default, 0), b, "OnStateExit"));
            state = next;
            stateTime = 0;
            entered = true;
            Behaviours().ForEach(b => Engine.Guard(() => b.OnStateEnter(this, default, 0), b, "OnStateEnter"));
        }

        List<StateMachineBehaviour> Behaviours() => behaviours.Where(b => b.state == state).Select(b => b.behaviour).ToList();

        internal void Run()
        {
            if (!entered) Switch(state);
            foreach (var t in transitions)
                if (triggers.Remove(t.condition) || (bools.Contains(t.condition) && state != t.state))
                {
                    Switch(t.state);
                    break;
                }
            float before = stateTime;
            stateTime += Time.deltaTime;
            foreach (var e in events.Where(e => e.state == state).ToList())
                if (e.loop ? (int)(stateTime / e.time) > (int)(before / e.time) : before < e.time && stateTime >= e.time)
                    Engine.Send(gameObject, e.method);
            Behaviours().ForEach(b => Engine.Guard(() => b.OnStateUpdate(this, default, 0), b, "OnStateUpdate"));
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;
        public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host's loop ends on it.</summary>
        public static bool quitRequested { get; private set; }
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
        public static void Quit() => quitRequested = true;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        /// <summary>The host's keyboard.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
