// A stand-in for the Unity engine, not Unity itself: only the members that src/ calls, each doing
// the plain work that lets the scripts run, plus the values that the host side (example/, tests/)
// sets: time, screen, platform, input, GUI clicks, and when animation clips end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        /// <summary>Every object of the loaded scene; the host clears it to load another.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public GameObject gameObject => this;
        public Animation animation => (Animation)GetComponent(typeof(Animation));
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(component, null);
                    received = true;
                }
            }
            if (!received)
                Debug.Log("Error: SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The active object whose name, and its parents' names, end the path "a/b".</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            return all.Find(o =>
            {
                Transform t = o.transform;
                for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.gameObject.name != names[i] || !t.gameObject.active)
                        return false;
                return true;
            });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
    }

    public class MonoBehaviour : Component
    {
        static readonly List<(IEnumerator routine, float resumeAt)> waiting = new List<(IEnumerator, float)>();

        /// <summary>
        /// Returns nothing, whereas Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Time.timeSinceLevelLoad + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        /// <summary>The host calls this each frame: resumes the coroutines whose wait is over.</summary>
        public static void StepCoroutines()
        {
            var due = waiting.FindAll(w => Time.timeSinceLevelLoad >= w.resumeAt);
            waiting.RemoveAll(due.Contains);
            foreach (var w in due)
                Resume(w.routine);
        }

        public static void ClearCoroutines() => waiting.Clear();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Transform root => parent == null ? this : parent.root;
        List<GameObject> children => GameObject.all.FindAll(o => o.transform.parent == this);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index].transform;
    }

    public class Collider : Component { }
    public class WheelCollider : Collider
    {
        public float brakeTorque;
    }
    public class Renderer : Component
    {
        /// <summary>
        /// A plain field; Unity's Renderer.material instead hands back a copy of the shared
        /// material, made for this renderer the first time it is read.
        /// </summary>
        public Material material;
    }
    public class Material : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class GUITexture : Component
    {
        public Texture texture;
    }
    public class GUIStyle { }

    public class AudioSource : Component
    {
        public bool isPlaying;
        /// <summary>The clips that PlayOneShot played, for the host to read.</summary>
        public readonly List<AudioClip> playedOneShots = new List<AudioClip>();
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => playedOneShots.Add(clip);
    }

    public class Animation : Component
    {
        /// <summary>The clip playing, or null; it plays until the host calls Stop.</summary>
        public string playing;
        /// <summary>
        /// Returns true for any name; Unity's Animation.Play returns false when there is no clip of
        /// that name.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
        public bool IsPlaying(string name) => playing == name;
        public void Stop() => playing = null;
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class GUI
    {
        /// <summary>What DrawTexture drew, for the host to read and clear.</summary>
        public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)>();
        /// <summary>The host's click for this OnGUI pass, or null.</summary>
        public static (float x, float y)? click;

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));

        /// <summary>
        /// Ignores text and style and draws nothing, unlike Unity's GUI.Button, which also renders
        /// the button.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) =>
            click is (float x, float y) && x >= position.x && x < position.x + position.width
                && y >= position.y && y < position.y + position.height;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Time
    {
        public static float timeSinceLevelLoad;
    }

    public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        /// <summary>The key released this frame, set by the host.</summary>
        public static KeyCode keyUp;
        public static bool GetKeyUp(KeyCode key) => keyUp == key;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only and lost when the process ends, whereas Unity stores PlayerPrefs
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, where the tests capture it; Unity's Debug.Log goes to the
        /// Unity console and log file instead.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
