// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string own_name = "";
        internal bool destroyed;

        public virtual string name { get { return own_name; } set { own_name = value; } }

        // A destroyed object reads as false and equals null, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool alive_a = a, alive_b = b;
            if (!alive_a || !alive_b)
                return alive_a == alive_b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static void Destroy(Object obj, float t = 0) { Engine.destroy_later(obj, t); }

        public static void DestroyImmediate(Object obj) { Engine.destroy_now(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null)
                go = go.transform.parent.gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.objects.ToList())
            {
                if (!go.activeInHierarchy)
                    continue;
                var found = go.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        // Clones a prefab's GameObject with copies of its components' fields, into the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var prefab = original as GameObject ?? ((Component)original).gameObject;
            var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
            copy.active_self = prefab.active_self;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = prefab.transform.localScale;
            Object result = copy;
            // Only the prefab's own components are copied, each shallowly with MemberwiseClone.
            // Its children are not cloned, reference fields such as lists stay shared with the
            // prefab, and references to the prefab's own objects are not redirected to the clone.
            // Unity does all three.
            foreach (var part in prefab.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)part.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                    script.awoken = script.started = false;
                copy.components.Add(clone);
                if (ReferenceEquals(part, original))
                    result = clone;
            }
            if (original is Transform)
                result = copy.transform;
            if (copy.activeInHierarchy && !Engine.loading)
                Engine.enable(copy);
            return result;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true;
        internal bool in_scene = true;
        internal bool kept;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active_self; } }

        public bool activeInHierarchy
        {
            get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active_self == value)
                return;
            bool was = activeInHierarchy;
            active_self = value;
            if (!in_scene || Engine.loading || destroyed)
                return;
            if (!was && activeInHierarchy)
                Engine.enable(this);
            else if (was && !activeInHierarchy)
                Engine.disable(this);
        }

        public T GetComponent<T>()
        {
            foreach (var part in components)
                if (part is T found && !part.destroyed)
                    return found;
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The new component gets no Awake or OnEnable here. Start needs the awoken flag, so it
            // also gets no Start or Update until the object is activated again. Unity sends Awake
            // and OnEnable at once on an active object.
            var part = new T { gameObject = this };
            components.Add(part);
            return part;
        }

        // Active objects only, as in Unity.
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, like a defined tag with no active object.
            // Unity throws for an undefined tag.
            return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only stores the flag here. Unity sends OnEnable or OnDisable when it
        /// changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time, 0); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invoke(this, methodName, time, repeatRate); }

        public void CancelInvoke(string methodName) { Engine.cancel(this, methodName); }

        public void StartCoroutine(string methodName) { Engine.start_routine(this, methodName); }

        public void StopAllCoroutines() { Engine.stop_routines(this); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local_position;
        Quaternion local_rotation = Quaternion.identity;

        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                var p = position;
                var r = rotation;
                if (parent_transform != null)
                    parent_transform.children.Remove(this);
                parent_transform = value;
                if (value != null)
                    value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 localPosition { get { return local_position; } set { local_position = value; } }

        public Quaternion localRotation { get { return local_rotation; } set { local_rotation = value; } }

        public Vector3 position
        {
            // localScale plays no part here, so a scaled parent does not scale its children's
            // offsets as it does in Unity.
            get { return parent == null ? local_position : parent.position + parent.rotation * local_position; }
            set { local_position = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? local_rotation : parent.rotation * local_rotation; }
            set { local_rotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            local_rotation = local_rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.look(target.position - position);
        }
    }
}
