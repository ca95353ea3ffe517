/*
 * Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
 * MonoBehaviour, Transform and RectTransform. A destroyed object compares equal to null, as in
 * Unity. Messages, coroutines and scene loads are run by Player (Player.cs).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Player.Clone(original);
        }

        /// <summary>Destroys the GameObject at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects can be destroyed in this stub: a component fails the cast and
            // throws. Unity's Destroy removes just that component.
            Player.doomed.Add((GameObject)obj);
        }

        /// <summary>Keeps the object's root, and so all under it, through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        /// <summary>The components of type T on the scene's active objects.</summary>
        public static T[] FindObjectsOfType<T>()
        {
            return Player.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A Transform type, such as RectTransform, takes the place of the object's transform; give
        /// it before the object gets a parent or children.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            if (component is Transform && components.Count > 0)
            {
                components[0] = component;
            }
            else
            {
                components.Add(component);
            }
            Player.Sync(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>Sends OnEnable or OnDisable to the scripts whose state this changes.</summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Player.Sync(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Player.Sync(gameObject);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject.activeInHierarchy; }
        }

        /// <summary>Called once a frame for an active and enabled engine component.</summary>
        internal virtual void Tick()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Player.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Player.StartRoutine(this, (IEnumerator)Player.Call(this, methodName), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Player.StopRoutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Player.StopRoutines(this, null);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.timers.Add(new Player.Timer(this, () => Player.Call(this, methodName), Time.time + time, repeatRate));
        }
    }

    public class Transform : Component
    {
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>The object keeps its world position when its parent changes.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // World position is the parent's position plus the local one, with no parent scale or
            // rotation applied. In Unity, the parent's scale and rotation transform the local
            // position.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// These are plain stored values in this stub and do not move localPosition or position. In
        /// Unity, setting anchoredPosition moves the transform.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string methodName;
        internal int frame;
        internal float resumeTime;
        internal bool done;
    }
}
