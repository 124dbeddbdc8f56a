// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): the engine cannot be had, so this keeps just what the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool IsGone => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsGone;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Clones a GameObject with its children and components; references inside the
        /// cloned tree point at the clones.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here, since any other original gives a null source.
            // Unity also accepts a component and returns that component's clone.
            GameObject source = original as GameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            copy.transform.localPosition = source.transform.position;
            return copy as T;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            Transform from = source.transform;
            var copy = new GameObject(source.name, from is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.activeSelf = source.activeSelf;
            Transform to = copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.eulerAngles = from.eulerAngles;
            to.localRotation = from.localRotation;
            if (from is RectTransform rect)
            {
                ((RectTransform)to).anchoredPosition = rect.anchoredPosition;
            }
            map[source] = copy;
            map[from] = to;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            for (int i = 0; i < from.childCount; i++)
            {
                GameObject child = CloneTree(from.GetChild(i).gameObject, map);
                child.transform.Attach(to);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                // Every instance field is copied, private ones included, and lists and other
                // non-array objects stay shared with the original. Unity copies only serialized
                // fields, so in a Unity clone a private field without SerializeField, or a
                // multidimensional array, keeps its fresh initial value.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Array array)
                    {
                        array = (Array)array.Clone();
                        if (array.Rank == 1)
                        {
                            for (int i = 0; i < array.Length; i++)
                            {
                                object item = array.GetValue(i);
                                if (item != null && map.TryGetValue(item, out object mapped))
                                {
                                    array.SetValue(mapped, i);
                                }
                            }
                        }
                        value = array;
                    }
                    else if (value is Object && map.TryGetValue(value, out object mapped))
                    {
                        value = mapped;
                    }
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>Destroys a GameObject (and its children) at the end of the frame, or after
        /// t seconds.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // Anything but a GameObject is ignored here. Unity's Destroy on a component removes
            // just that component.
            if (obj is GameObject gameObject)
            {
                Engine.Pending.Add((gameObject, Time.time + t));
            }
        }

        /// <summary>
        /// Components on inactive objects are returned too. Unity's FindObjectsOfType skips
        /// inactive objects by default.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.All.ToList().SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
            All.Add(this);
        }

        /// <summary>
        /// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        internal void DestroyNow()
        {
            destroyed = true;
            All.Remove(this);
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                transform.GetChild(i).gameObject.DestroyNow();
            }
            transform.Attach(null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool IsGone => ReferenceEquals(gameObject, null) || gameObject.destroyed;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>The frame loop the engine would run: Start once, then Update, then due
    /// destroys. The host calls Step.</summary>
    public static class Engine
    {
        internal static readonly List<(GameObject target, float due)> Pending = new List<(GameObject, float)>();
        static readonly HashSet<MonoBehaviour> Started = new HashSet<MonoBehaviour>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by behaviours since the last Reset.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = GameObject.All.ToList().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            // Start is called whether or not the behaviour is enabled. Unity waits until the
            // behaviour is enabled, and it also calls Awake and OnEnable, which this loop never
            // does.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !Started.Contains(b) && b.gameObject.activeInHierarchy).ToList())
            {
                Started.Add(behaviour);
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(Started.Contains))
            {
                if (behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var entry in Pending.Where(p => p.due <= Time.time).ToList())
            {
                Pending.Remove(entry);
                if (entry.target != null)
                {
                    entry.target.DestroyNow();
                }
            }
            Started.RemoveWhere(b => b == null);
        }

        /// <summary>Empties the world: every object, pending destroy and recorded error.</summary>
        public static void Reset()
        {
            GameObject.All.ToList().ForEach(o => o.destroyed = true);
            GameObject.All.Clear();
            Pending.Clear();
            Started.Clear();
            Errors.Clear();
            Time.time = 0;
        }

        public static void Fail(Exception error)
        {
            Errors.Add(error);
            Console.Error.WriteLine(error);
        }

        static void Call(MonoBehaviour behaviour, string name)
        {
            Type type = behaviour.GetType();
            if (!Methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                Methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                ((Action)Delegate.CreateDelegate(typeof(Action), behaviour, method))();
            }
            catch (Exception error)
            {
                Fail(error);
            }
        }
    }
}
