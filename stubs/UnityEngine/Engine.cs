// Stand-in for the Unity player's loop: the build list, scene loads, messages by reflection, Invoke, coroutines and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Call { public MonoBehaviour owner; public string method; public float due, repeat; }
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public float due; }

        public static string[] build_list = new string[0];
        public static Action<string> build_scene;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit { get; internal set; }

        internal static bool loading;
        internal static string scene_name = "";
        static int frame_count;
        static string next_scene;
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Call> calls = new List<Call>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void start(string data_dir, string scene)
        {
            Directory.CreateDirectory(data_dir);
            Application.persistentDataPath = data_dir;
            PlayerPrefs.load();
            load(scene);
        }

        // Takes a prefab out of the scene: it gets no messages until it is instantiated.
        public static void asset(GameObject prefab)
        {
            objects.Remove(prefab);
            prefab.in_scene = false;
        }

        public static void press(KeyCode key) { Input.down.Add(key); }

        public static void send(GameObject target, string message, params object[] args)
        {
            foreach (var part in target.components.ToList())
                if (part is MonoBehaviour script && script && script.enabled)
                    call(script, message, false, args);
        }

        public static void frame(float seconds)
        {
            frame_count++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (var go in objects.ToList())
            {
                var body = go.GetComponent<Rigidbody>();
                if (body && go.activeInHierarchy)
                    body.fall(Time.deltaTime);
            }
            start_scripts();
            each("Update");
            foreach (var c in calls.OrderBy(c => c.due).ToList())
            {
                if (!calls.Contains(c) || c.due > Time.time)
                    continue;
                if (c.repeat > 0)
                    c.due += c.repeat;
                else
                    calls.Remove(c);
                call(c.owner, c.method, true);
            }
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame <= frame_count && r.due <= Time.time)
                    step(r);
            each("LateUpdate");
            Input.down.Clear();
            bury();
            if (next_scene != null)
            {
                var name = next_scene;
                next_scene = null;
                load(name);
            }
        }

        static void load(string name)
        {
            foreach (var go in objects.ToList())
                if (go && go.transform.parent == null && !go.kept)
                    destroy_now(go);
            scene_name = name;
            Time.timeSinceLevelLoad = 0;
            Debug.Log("scene " + name);
            int first = objects.Count;
            loading = true;
            try { build_scene(name); }
            finally { loading = false; }
            foreach (var go in objects.Skip(first).ToList())
                if (go && go.activeInHierarchy)
                    wake(go);
            bury();
        }

        internal static void load_later(string name)
        {
            if (Array.IndexOf(build_list, name) < 0)
                Debug.LogError("Scene '" + name + "' is not in the build list");
            else
                next_scene = name;
        }

        public static void start_scripts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var go in objects.ToList())
                    foreach (var part in go.components.ToList())
                        if (part is MonoBehaviour script && script && script.awoken && !script.started && script.enabled && go.activeInHierarchy)
                        {
                            script.started = true;
                            // A Start that returns IEnumerator is invoked here, but its enumerator
                            // is dropped, so the body never runs. Unity runs such a Start as a
                            // coroutine.
                            call(script, "Start", false);
                            again = true;
                        }
            }
        }

        static void each(string message)
        {
            foreach (var go in objects.ToList())
                foreach (var part in go.components.ToList())
                    if (part is MonoBehaviour script && script && script.started && script.enabled && go.activeInHierarchy)
                        call(script, message, false);
        }

        static void wake(GameObject go)
        {
            foreach (var part in go.components.ToList())
            {
                if (!(part is MonoBehaviour script) || !script || !go.activeInHierarchy)
                    continue;
                if (!script.awoken)
                {
                    script.awoken = true;
                    call(script, "Awake", false);
                }
                if (script && script.enabled && go.activeInHierarchy)
                    call(script, "OnEnable", false);
            }
        }

        internal static void enable(GameObject go)
        {
            wake(go);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    enable(child.gameObject);
        }

        // Deactivating stops the object's coroutines; its Invokes go on.
        internal static void disable(GameObject go)
        {
            foreach (var part in go.components.ToList())
                if (part is MonoBehaviour script && script.awoken)
                {
                    if (script.enabled)
                        call(script, "OnDisable", false);
                    stop_routines(script);
                }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    disable(child.gameObject);
        }

        internal static void destroy_later(Object target, float t)
        {
            doomed.Add(new KeyValuePair<Object, float>(target, Time.time + t));
        }

        static void bury()
        {
            foreach (var d in doomed.ToList())
                if (d.Value <= Time.time)
                {
                    doomed.Remove(d);
                    destroy_now(d.Key);
                }
        }

        internal static void destroy_now(Object target)
        {
            if (!target)
                return;
            if (target is Component part)
            {
                // Destroying a Transform does nothing here and prints nothing. Unity also keeps
                // the Transform, but logs an error.
                if (!(part is Transform))
                {
                    part.gameObject.components.Remove(part);
                    forget(part);
                }
                return;
            }
            var go = (GameObject)target;
            // No OnDestroy message is sent here for a destroyed GameObject or component, and a
            // destroyed component gets no OnDisable either. Unity sends both.
            if (go.in_scene && go.activeInHierarchy)
                disable(go);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            remove(go);
        }

        static void remove(GameObject go)
        {
            foreach (var child in go.transform.children.ToList())
                remove(child.gameObject);
            foreach (var part in go.components)
                forget(part);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void forget(Component part)
        {
            part.destroyed = true;
            calls.RemoveAll(c => ReferenceEquals(c.owner, part));
            routines.RemoveAll(r => ReferenceEquals(r.owner, part));
        }

        internal static void invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            calls.Add(new Call { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void cancel(MonoBehaviour owner, string method)
        {
            calls.RemoveAll(c => ReferenceEquals(c.owner, owner) && c.method == method);
        }

        // Runs the coroutine to its first yield at once.
        internal static void start_routine(MonoBehaviour owner, string method)
        {
            // The owner's active state isn't checked, so a coroutine starts here even on an
            // inactive object. Unity refuses to start it and logs an error.
            var m = find(owner.GetType(), method, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + method + "' couldn't be started");
                return;
            }
            var r = new Routine { owner = owner, steps = (IEnumerator)m.Invoke(owner, null) };
            routines.Add(r);
            step(r);
        }

        internal static void stop_routines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => ReferenceEquals(r.owner, owner));
        }

        // WaitForSeconds counts game time; null or a wait of 0 resumes on the next frame.
        static void step(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || !routines.Contains(r))
            {
                routines.Remove(r);
                return;
            }
            // Every yield other than WaitForSeconds waits exactly one frame here, including a
            // nested IEnumerator. Unity waits for a nested coroutine to finish.
            var wait = r.steps.Current as WaitForSeconds;
            r.frame = frame_count + 1;
            r.due = wait != null && wait.seconds > 0 ? Time.time + wait.seconds : float.MinValue;
        }

        static MethodInfo find(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out var found))
                return found;
            for (var t = type; found == null && t != null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            methods[(type, name, count)] = found;
            return found;
        }

        // An exception in a message is printed and the frame goes on.
        static void call(MonoBehaviour target, string name, bool required, params object[] args)
        {
            var m = find(target.GetType(), name, args.Length);
            if (m == null)
            {
                if (required)
                    Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
