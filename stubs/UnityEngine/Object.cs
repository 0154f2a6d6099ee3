// Stand-in for the Unity engine: objects, GameObjects, components and scripts, in their plainest form.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object is false and equal to null, as in Unity.
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }
        public static bool operator ==(Object a, Object b) { return (a || b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Copies a GameObject with its children and components. Public fields are copied, with
        /// references into the copied hierarchy pointed at the copies and arrays made anew.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree((GameObject)original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component source)
                    foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        field.SetValue(pair.Value, MapValue(field.GetValue(source), map));
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Refresh(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.Attach(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)clone).isEnabled = b.isEnabled;
                copy.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (!(value is Array array)) return value;
            Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
            return copy;
        }

        /// <summary>Removes a GameObject with its children, or a component, at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.destroyQueue.Add(obj);
        }

        /// <summary>Every live component of type T on an active GameObject.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string other) { return tag == other; }

        internal void Add(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m) Engine.behaviours.Add(m);
            if (c is Renderer r) Engine.renderers.Add(r);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() where T : Component { return GetComponents<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().Where(c => c).ToArray(); }

        /// <summary>This object first, then its children depth-first, active objects only.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
                Engine.Call(m, methodName, value);
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.Tree()));
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string other) { return go.CompareTag(other); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null) Engine.Refresh(go);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // awoken: Awake ran; live: active and enabled, as OnEnable/OnDisable last told it.
        internal bool awoken, started, live;

        public void StartCoroutine(string methodName) { Engine.StartRoutine(this, methodName, new object[0]); }
        public void StartCoroutine(string methodName, object value) { Engine.StartRoutine(this, methodName, new[] { value }); }
        public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == (object)this && r.name == methodName); }
        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == (object)this); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, time = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == (object)this && t.name == methodName); }
        public void CancelInvoke() { Engine.timers.RemoveAll(t => t.owner == (object)this); }
    }

    /// <summary>
    /// Position, rotation and scale. World values add the parents' values: the stand-in puts no
    /// rotation or scale into positions.
    /// </summary>
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                Quaternion worldRotation = rotation;
                Attach(value);
                position = world;
                rotation = worldRotation;
                Engine.Refresh(gameObject);
            }
        }

        internal void Attach(Transform newParent)
        {
            if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (!ReferenceEquals(newParent, null)) newParent.children.Add(this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : Quaternion.Euler(parent.rotation.eulerAngles + localRotation.eulerAngles); }
            set { localRotation = parent == null ? value : Quaternion.Euler(value.eulerAngles - parent.rotation.eulerAngles); }
        }

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform FindChild(string childName)
        {
            return children.FirstOrDefault(c => c.name == childName);
        }
    }
}
