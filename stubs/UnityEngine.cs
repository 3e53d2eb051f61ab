// Stand-in for the Unity engine's API, which cannot run here: only the members this project calls,
// with no physics, rendering or rotation (a position is the parent's position plus localPosition).
// Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object is false and == null, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the frame; children go with their parent.
        public static void Destroy(Object obj) => Host.destroyQueue.Add((GameObject)obj);
        /// <summary>
        /// Only a GameObject can be cloned here; Unity also clones a component or an asset.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Host.Clone((GameObject)(Object)original);
    }

    public class GameObject : Object
    {
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        private readonly bool asset;

        public GameObject(string name) : this(name, false) { }
        // An asset (prefab) never runs: AddComponent does not wake it.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            Attach(new Transform());
            if (!asset) Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable runs and nothing is woken.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (!asset && activeInHierarchy) Host.Wake(component);
            return component;
        }
        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it calls no OnEnable or OnDisable as Unity's property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to the first yield now, then one step a frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (routine.MoveNext()) Host.coroutines.Add(coroutine);
            return coroutine;
        }
        public void StopCoroutine(Coroutine coroutine) => Host.coroutines.Remove(coroutine);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;
        public Vector3 position
        {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = value - (parent ? parent.position : Vector3.zero);
        }
        // Keeps the world position, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Link(newParent);
            position = world;
        }
        internal void Link(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
        /// <summary>
        /// Matches direct children by name only; Unity's Find also follows a path with slashes.
        /// </summary>
        public Transform Find(string childName) => children.Find(child => child.name == childName);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Exact, where Unity's == treats nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.Equals(b);
        public static bool operator !=(Vector3 a, Vector3 b) => !a.Equals(b);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Keeps its values in memory.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("Debug.Log: " + message);
        public static void LogError(object message) => Host.Print("Debug.LogError: " + message);
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.tapping;
    }

    public static class Application
    {
        /// <summary>
        /// The program's folder, not a StreamingAssets folder as in Unity.
        /// </summary>
        public static string streamingAssetsPath => AppContext.BaseDirectory;
        public static void ExternalCall(string functionName, params object[] args) =>
            Host.Print($"Application.ExternalCall: {functionName}({string.Join(", ", args)})");
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.Print("Handheld.Vibrate");
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera found, with no check of the MainCamera tag that Unity makes.
        /// </summary>
        public static Camera main => Host.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Host.Print("AudioSource.PlayOneShot: " + clip.name);
    }

    public class AssetBundle : Object
    {
        internal Object[] assets;
        /// <summary>
        /// Looks up a registered bundle by file name alone; the folder is ignored.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => Host.bundles.GetValueOrDefault(Path.GetFileName(path));
        public Object LoadAsset(string assetName) => assets.FirstOrDefault(a => string.Equals(a.name, assetName, StringComparison.OrdinalIgnoreCase));
        /// <summary>
        /// Finds the first asset of that name, then tests its type, where Unity looks only among
        /// assets of type T.
        /// </summary>
        public T LoadAsset<T>(string assetName) where T : Object => LoadAsset(assetName) as T;
    }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        /// <summary>
        /// Always set, where Unity's is null until an EventSystem exists.
        /// </summary>
        public static EventSystem current = new EventSystem();
        public bool IsPointerOverGameObject() => Host.tapOverUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
