// Stand-in for the Unity engine (UnityEngine): the frame loop, the life cycle, coroutines and copies.
// Own code, written from the engine's documented behaviour; Host.cs is the part the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly Dictionary<(Type, string), List<MethodInfo>> methods = new Dictionary<(Type, string), List<MethodInfo>>();
        static int suspended;

        internal static long frame;
        internal static double time;
        internal static float deltaTime;

        /// <summary>
        /// One frame: scene load, Start of enabled scripts not yet started, Update, coroutines,
        /// LateUpdate (the Spine components), then the frame's destroys.
        /// </summary>
        internal static void Step(float dt)
        {
            frame++;
            deltaTime = dt;
            time += dt;
            Input.BeginFrame();
            SceneManagement.SceneManager.Process();
            Microphone.Capture();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start", null, false, out object result);
                    if (result is IEnumerator routine) StartCoroutine(mb, routine, "Start");
                }
            }
            ForEachRunning("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || !c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (Ready(c)) Advance(c);
            }
            ForEachRunning("LateUpdate");
            FlushDestroy();
            Input.EndFrame();
        }

        static void ForEachRunning(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, method, null, false, out _);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in roots.ToArray()) list.AddRange(go.GetComponentsInChildren<MonoBehaviour>());
            return list;
        }

        /// <summary>
        /// Brings the object's scripts and its children's up to date: Awake when first active,
        /// OnEnable/OnDisable as they turn on or off, particle systems played or stopped, coroutines
        /// stopped when inactive. Deferred while the host builds objects, so that their fields are
        /// set first.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (suspended > 0)
            {
                if (!pending.Contains(go)) pending.Add(go);
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                // A particle system plays when its object turns on (play on awake) and stops when it turns off.
                if (c is ParticleSystem ps && ps.wasOn != go.activeInHierarchy) ps.playing = ps.wasOn = go.activeInHierarchy;
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (go.activeInHierarchy && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null, false, out _);
                }
                bool on = mb.isActiveAndEnabled && !mb.destroyed;
                if (on != mb.wasOn)
                {
                    mb.wasOn = on;
                    Call(mb, on ? "OnEnable" : "OnDisable", null, false, out _);
                }
                if (!go.activeInHierarchy) StopCoroutines(mb, null);
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Suspend(Action build)
        {
            suspended++;
            try
            {
                build();
            }
            finally
            {
                if (--suspended == 0)
                {
                    GameObject[] list = pending.ToArray();
                    pending.Clear();
                    foreach (GameObject go in list) Refresh(go);
                }
            }
        }

        /// <summary>
        /// Calls the named method, public or not, declared on the script's class or its bases; with
        /// a value it prefers a method of one parameter that takes it. Exceptions are logged, as
        /// the engine does, and the frame goes on.
        /// </summary>
        internal static bool Call(MonoBehaviour target, string name, object value, bool hasValue, out object result)
        {
            result = null;
            MethodInfo method = null;
            foreach (MethodInfo m in Methods(target.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (hasValue && ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    method = m;
                    break;
                }
                if (method == null && Array.TrueForAll(ps, p => p.HasDefaultValue)) method = m;
            }
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = i == 0 && hasValue ? value : parameters[i].DefaultValue;
            }
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        static List<MethodInfo> Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out List<MethodInfo> list)) return list;
            list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
                }
            }
            methods[(type, name)] = list;
            return list;
        }

        /// <summary>Runs the routine up to its first yield at once, as the engine does.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner && (name == null || c.name == name)) c.stopped = true;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (frame <= c.frame) return false;
            if (c.wait is WaitForSeconds) return time + 1e-6 >= c.resumeAt;
            if (c.wait is AsyncOperation op) return op.isDone;
            // Any other yielded value resumes on the next frame here, a nested IEnumerator, a
            // Coroutine or a WaitUntil included; Unity instead waits until a yielded Coroutine or
            // IEnumerator has finished, and until WaitUntil's condition holds.
            return true;
        }

        static void Advance(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more || c.stopped)
            {
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frame;
            if (c.wait is WaitForSeconds w) c.resumeAt = time + w.seconds;
        }

        internal static void FlushDestroy()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                // No OnDestroy is called on the object's scripts here, unlike Unity, which sends
                // OnDestroy to each awoken script of a destroyed object.
                MarkDestroyed(go, false);
                Refresh(go);
                MarkDestroyed(go, true);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb)
                {
                    // Again no OnDestroy, which Unity sends when an awoken script is destroyed.
                    if (mb.wasOn) Call(mb, "OnDisable", null, false, out _);
                    StopCoroutines(mb, null);
                }
                c.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go, bool components)
        {
            go.destroyed = true;
            if (components) foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject, components);
        }

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Suspend(() =>
            {
                Clone(source, parent, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                }
            });
            return (T)map[original];
        }

        static void Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            // Only position and rotation are carried over; Unity's Instantiate also copies the
            // local scale.
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = copy.Attach(c.GetType());
                if (c is Behaviour b) ((Behaviour)made).isEnabled = b.isEnabled;
                map[c] = made;
            }
            foreach (Transform child in source.transform.children.ToArray()) Clone(child.gameObject, copy.transform, map);
        }

        static void CopyFields(Component from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        /// <summary>References into the copied tree point at the copies; each copy gets its own events.</summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Events.UnityEvent) return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(array.GetValue(i), map), i);
                return copied;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copied.Add(Remap(item, map));
                return copied;
            }
            // Other reference values, such as an instance of a serializable class or a dictionary,
            // are shared with the original here; Unity gives the copy its own instance of a
            // serializable class and copies no dictionary at all.
            return value;
        }

        internal static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) MarkDestroyed(go, true);
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            pending.Clear();
            suspended = 0;
            frame = 0;
            time = 0;
            deltaTime = 0;
        }
    }
}
