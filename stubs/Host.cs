// Stand-in for the host program that runs a Unity game (not Unity's API): it runs frames, builds
// assets (prefabs) that never run, registers asset bundle files, sends taps, and keeps and prints
// a log of what the engine was asked to show or do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Each frame counts as 0.1 s for tweens, where Unity's frame time varies.
        /// </summary>
        public const float FrameSeconds = 0.1f;
        public static readonly List<string> Log = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        internal static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        internal static bool tapping, tapOverUI;
        private static bool tapQueued, tapQueuedOverUI;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Start, Update, coroutines, tweens, then what was destroyed.</summary>
        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                tapping = tapQueued;
                tapOverUI = tapQueuedOverUI;
                tapQueued = false;
                foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
                }
                foreach (MonoBehaviour behaviour in Running()) Call(behaviour, "Update");
                // A coroutine steps once a frame whatever it yields, where Unity waits out a
                // WaitForSeconds or other yield instruction.
                foreach (Coroutine coroutine in coroutines.ToArray())
                {
                    if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy || !coroutine.routine.MoveNext())
                        coroutines.Remove(coroutine);
                }
                tweens.RemoveAll(tween => !tween.Step(FrameSeconds));
                DestroyQueued();
                tapping = false;
            }
        }

        /// <summary>A tap on the next frame, over a UI element or not.</summary>
        public static void Tap(bool overUI = false)
        {
            tapQueued = true;
            tapQueuedOverUI = overUI;
        }

        /// <summary>An asset GameObject, under parent when one is given; it never runs.</summary>
        public static GameObject Prefab(string name, GameObject parent = null)
        {
            GameObject asset = new GameObject(name, true);
            asset.transform.Link(parent?.transform);
            return asset;
        }

        public static void Bundle(string fileName, params Object[] assets) => bundles[fileName] = new AssetBundle { assets = assets };

        /// <summary>Destroys every object and forgets the saved values, the log and the taps.</summary>
        public static void Reset()
        {
            destroyQueue.AddRange(objects.Where(o => o.transform.parent is null).Reverse());
            DestroyQueued();
            coroutines.Clear();
            tweens.Clear();
            PlayerPrefs.values.Clear();
            Log.Clear();
            tapQueued = false;
        }

        internal static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        internal static void Wake(Component component)
        {
            Call(component, "Awake");
            Call(component, "OnEnable");
        }

        // Clones the whole tree: public fields are copied, references inside the tree point at the clones.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, clones);
            foreach (KeyValuePair<Object, Object> pair in clones.Where(p => p.Key is Component))
            {
                // Only public fields are copied; Unity's Instantiate also copies private fields
                // marked SerializeField.
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        field.SetValue(pair.Value, CloneValue(field.GetValue(pair.Key), clones));
            }
            foreach (Component component in clones.Values.OfType<Component>().ToList())
            {
                if (component.gameObject.activeInHierarchy) Wake(component);
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> clones)
        {
            GameObject copy = new GameObject(original.name) { layer = original.layer, active = original.active };
            copy.transform.Link(parent);
            clones[original] = copy;
            clones[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
                clones[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (Transform child in original.transform) CloneTree(child.gameObject, copy.transform, clones);
            return copy;
        }

        private static object CloneValue(object value, Dictionary<Object, Object> clones)
        {
            if (value is Object asset) return clones.GetValueOrDefault(asset, asset);
            if (!(value is IList list) || !value.GetType().IsGenericType) return value;
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list) copy.Add(CloneValue(item, clones));
            return copy;
        }

        private static List<MonoBehaviour> Running() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        private static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                GameObject gameObject = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyTree(gameObject);
                gameObject.transform.Link(null);
            }
        }

        private static void DestroyTree(GameObject gameObject)
        {
            if (!gameObject) return;
            foreach (Component component in gameObject.components.ToList())
            {
                // OnDestroy runs on every component, where Unity calls it only on objects that
                // were once active.
                Call(component, "OnDestroy");
                component.destroyed = true;
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform) DestroyTree(child.gameObject);
        }

        // A message is found on the class or its bases, private ones too.
        private static object Call(Component component, string message)
        {
            Type type = component.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            // An exception from a message leaves Frame at once, where Unity logs it and goes on
            // with the other scripts.
            return method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
