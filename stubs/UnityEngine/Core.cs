// Stand-in for the Unity engine: objects, the scene, components and the transform hierarchy.
// Not the engine; it does the host's part that the scripts rely on, written from their calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        internal readonly int id = ++ids;
        internal bool destroyed;
        string objectname;

        public virtual string name { get => objectname; set => objectname = value; }

        internal virtual bool gone => destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool anull = a is null || a.gone, bnull = b is null || b.gone;
            return anull || bnull ? anull && bnull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && gone;
        public override int GetHashCode() => id;

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.copy();
            copy.name = original.name + "(Clone)";
            copy.inscene = true;
            return copy;
        }

        // Takes the object out at the end of the frame, or once t seconds of game time have passed.
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.destroying.Add((obj, Time.time + t));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inscene;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inscene)
        {
            this.name = name;
            this.inscene = inscene;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag, whereas Unity's SetActive also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // This object and its active descendants, depth first.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public static GameObject FindGameObjectWithTag(string t) => FindGameObjectsWithTag(t).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string t) =>
            Engine.scene().Where(g => g.tag == t && g.activeInHierarchy).ToArray();

        internal GameObject copy()
        {
            GameObject go = new GameObject(name, false) { tag = tag, activeSelf = activeSelf };
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = c.copy();
                n.gameObject = go;
                go.components.Add(n);
            }
            foreach (Transform child in transform.children)
                child.gameObject.copy().transform.SetParent(go.transform, false);
            return go;
        }

        internal void destroy()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.destroy();
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool gone => destroyed || gameObject is null || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal Component copy()
        {
            // Components are cloned field by field, so a list field is shared with the original,
            // whereas Unity's Instantiate gives the clone its own copy of serialized fields.
            Component c = (Component)MemberwiseClone();
            c.started = false;
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public enum Space { World }

    public class Transform : Component, IEnumerable
    {
        Transform parenttransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent scale is ignored here, while Unity's world position includes the parents'
            // scale.
            get => parenttransform == null ? localPosition : parenttransform.position + parenttransform.rotation * localPosition;
            set => localPosition = parenttransform == null ? value : Quaternion.Inverse(parenttransform.rotation) * (value - parenttransform.position);
        }

        public Quaternion rotation
        {
            get => parenttransform == null ? localRotation : parenttransform.rotation * localRotation;
            set => localRotation = parenttransform == null ? value : Quaternion.Inverse(parenttransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent { get => parenttransform; set => SetParent(value, true); }

        public void SetParent(Transform newparent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parenttransform?.children.Remove(this);
            parenttransform = newparent;
            newparent?.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches a direct child's name only, whereas Unity's Find also takes slash-separated
        /// paths to deeper descendants.
        /// </summary>
        public Transform Find(string childname) => children.FirstOrDefault(c => c.name == childname);
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // Turns about the world axes.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            rotation = Quaternion.Euler(eulers) * rotation;
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(target.position - position, worldUp);
        }
    }

    /// <summary>
    /// A separate component holding two vectors, whereas Unity's RectTransform derives from
    /// Transform and replaces the object's Transform.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public sealed class MultilineAttribute : Attribute { }
    public sealed class HideInInspectorAttribute : Attribute { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// Only records the request, whereas Unity's Quit closes the running player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }
}
