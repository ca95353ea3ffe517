/*
 * Stand-in for the Unity player loop, the part of the engine that runs the scripts. The host
 * registers a builder for each scene build index and runs frames; each frame advances game time
 * by FrameTime and sends Start, Update, coroutines, InvokeRepeating calls, engine components and
 * OnGUI, then destroys what was destroyed and loads a scene that was asked for. Messages are
 * found by name whatever their access. While a scene is being built no message is sent; Awake and
 * OnEnable follow once it is built. An exception in a script is logged and the frame goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal sealed class Timer
        {
            internal readonly MonoBehaviour owner;
            internal readonly Action action;
            internal readonly float rate;
            internal float due;

            internal Timer(MonoBehaviour owner, Action action, float due, float rate)
            {
                this.owner = owner;
                this.action = action;
                this.due = due;
                this.rate = rate;
            }
        }

        /// <summary>Game time that passes each frame.</summary>
        public const float FrameTime = 0.05f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        internal static int frameCount;
        internal static int pendingScene = -1;

        /// <summary>The build index of the loaded scene, -1 before the first load.</summary>
        public static int Scene { get; private set; } = -1;

        /// <summary>The label of the GUI button the host clicks in the next frame; GUI.Button takes it.</summary>
        public static string GuiClick;

        public static void Register(int buildIndex, Action builder)
        {
            builders[buildIndex] = builder;
        }

        /// <summary>Makes a prefab of the object: an asset outside the scene that gets no message.</summary>
        public static T Asset<T>(T prefab) where T : Object
        {
            GameObject go = prefab as GameObject ?? ((Component)(Object)prefab).gameObject;
            foreach (GameObject item in Tree(go))
            {
                objects.Remove(item);
            }
            return prefab;
        }

        /// <summary>Destroys every object, kept ones too, and starts time again from 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            doomed.Clear();
            timers.Clear();
            routines.Clear();
            frameCount = 0;
            pendingScene = -1;
            Scene = -1;
            GuiClick = null;
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Wait(float seconds)
        {
            for (float end = Time.time + seconds - FrameTime / 2; Time.time < end;)
            {
                Frame();
            }
        }

        /// <summary>Runs one frame of FrameTime game time.</summary>
        public static void Frame()
        {
            frameCount++;
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.live && !script.started)
                {
                    script.started = true;
                    if (Call(script, "Start") is IEnumerator routine)
                    {
                        script.StartCoroutine(routine);
                    }
                }
            }
            Send("Update");
            foreach (Coroutine routine in routines.ToArray())
            {
                if (!routine.done && frameCount > routine.frame && Time.time >= routine.resumeTime)
                {
                    Step(routine);
                }
            }
            routines.RemoveAll(routine => routine.done);
            timers.RemoveAll(timer => timer.owner?.destroyed == true);
            foreach (Timer timer in timers.ToArray())
            {
                if (timer.due > Time.time)
                {
                    continue;
                }
                timer.action();
                timer.due += timer.rate;
                if (timer.rate <= 0)
                {
                    timers.Remove(timer);
                }
            }
            foreach (Behaviour component in objects.ToArray().SelectMany(go => go.components.OfType<Behaviour>().ToArray()))
            {
                if (component.isActiveAndEnabled && !(component is MonoBehaviour))
                {
                    component.Tick();
                }
            }
            Send("OnGUI");
            EndFrame();
        }

        /// <summary>
        /// Sends a mouse message (OnMouseDown, OnMouseDrag, OnMouseUp) to an active object whose
        /// BoxCollider2D is enabled; false when the object takes no touch.
        /// </summary>
        public static bool Mouse(GameObject go, string message)
        {
            var collider = go.GetComponent<BoxCollider2D>();
            if (!go.activeInHierarchy || collider == null || !collider.enabled)
            {
                return false;
            }
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Call(script, message);
            }
            return true;
        }

        /// <summary>Runs the action after the given game time: the stand-in services' answers.</summary>
        internal static void Schedule(float delay, Action action)
        {
            timers.Add(new Timer(null, action, Time.time + delay, 0f));
        }

        private static void EndFrame()
        {
            foreach (GameObject go in doomed.ToArray())
            {
                Kill(go);
            }
            doomed.Clear();
            if (pendingScene < 0)
            {
                return;
            }
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.transform.root.gameObject.keep)
                {
                    Kill(go);
                }
            }
            building = true;
            try
            {
                builders[index]();
            }
            finally
            {
                building = false;
            }
            Scene = index;
            foreach (GameObject go in objects.ToArray())
            {
                Sync(go);
            }
        }

        private static void Kill(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (GameObject item in Tree(go))
            {
                foreach (Component component in item.components.ToArray())
                {
                    Finish(component);
                }
                item.destroyed = true;
                objects.Remove(item);
            }
            go.transform.parent = null;
        }

        private static void Finish(Component component)
        {
            if (component is MonoBehaviour script)
            {
                if (script.live)
                {
                    script.live = false;
                    Call(script, "OnDisable");
                }
                StopRoutines(script, null);
                if (script.awoken)
                {
                    Call(script, "OnDestroy");
                }
            }
            component.destroyed = true;
        }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(child => Tree(child.gameObject)));
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray());
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.live)
                {
                    Call(script, message);
                }
            }
        }

        /// <summary>
        /// Brings the scripts under go in line with its state: Awake once it is first active,
        /// OnEnable and OnDisable as it goes live or not, its coroutines ended once inactive.
        /// </summary>
        internal static void Sync(GameObject go)
        {
            if (building || !objects.Contains(go.transform.root.gameObject))
            {
                return;
            }
            foreach (MonoBehaviour script in Tree(go).SelectMany(item => item.components.OfType<MonoBehaviour>().ToArray()).ToArray())
            {
                if (script.destroyed)
                {
                    continue;
                }
                bool active = script.gameObject.activeInHierarchy;
                if (active && !script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
                bool live = active && script.enabled && !script.destroyed;
                if (live != script.live)
                {
                    script.live = live;
                    Call(script, live ? "OnEnable" : "OnDisable");
                }
                if (!active)
                {
                    StopRoutines(script, null);
                }
            }
        }

        /// <summary>Calls the named method with no parameter on the script, if it has one.</summary>
        internal static object Call(MonoBehaviour script, string name)
        {
            MethodInfo method;
            if (!methods.TryGetValue((script.GetType(), name), out method))
            {
                for (Type type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(script.GetType(), name)] = method;
            }
            try
            {
                return method?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string methodName)
        {
            var routine = new Coroutine { owner = owner, body = body, methodName = methodName };
            routines.Add(routine);
            Step(routine);
            return routine;
        }

        internal static void StopRoutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine routine in routines)
            {
                if (routine.owner == owner && (methodName == null || routine.methodName == methodName))
                {
                    routine.done = true;
                }
            }
        }

        private static void Step(Coroutine routine)
        {
            routine.frame = frameCount;
            try
            {
                if (routine.body == null || !routine.body.MoveNext())
                {
                    routine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                routine.done = true;
                Debug.LogException(e);
                return;
            }
            var wait = routine.body.Current as WaitForSeconds;
            routine.resumeTime = wait == null ? 0f : Time.time + wait.seconds;
        }

        /// <summary>
        /// Copies a GameObject with its children and components. Serialized fields (public ones in
        /// scripts, all in engine components) are copied, and references to objects inside the
        /// original point at their copies. The copy is woken at once, unless a scene is being built.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            building = wasBuilding;
            Sync(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            map[source] = go;
            foreach (Component component in source.components)
            {
                map[component] = component is Transform && !(component is RectTransform) ? go.transform : go.AddComponent(component.GetType());
            }
            go.active = source.active;
            go.transform.parent = parent;
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || type.Namespace != null) && !field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        field.SetValue(to, Map(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(array.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }
    }
}
