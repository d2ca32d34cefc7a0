// Engine stand-in: the object model. Objects, components and the transform hierarchy; a destroyed
// object compares equal to null, as the scripts expect.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject can be copied here: any other original leaves source null and the copy
        /// step throws, unlike Unity, which clones a component's GameObject and returns the copied
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            Host.Activate(copy);
            return copy as T;
        }

        /// <summary>
        /// A component passed here is ignored and a GameObject goes at once, unlike Unity, which
        /// can destroy a single component and delays destruction until after the current Update
        /// loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            go.Kill();
        }

        public static void DestroyImmediate(Object obj) { Destroy(obj); }

        /// <summary>
        /// Does nothing here, unlike Unity, which keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }

        // A prefab held by an asset bundle is made outside the scene.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = (Transform)AddComponent(typeof(Transform));
            if (inScene)
            {
                Host.objects.Add(this);
            }
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was)
            {
                Host.Activate(this);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (transform != null && activeInHierarchy)
            {
                Host.Wake(c);
            }
            return c;
        }

        /// <summary>
        /// Only a whole-name match is found: a name holding '/' is not read as a path, unlike
        /// Unity, which walks the hierarchy for it.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        // How the Android side's messages arrive: every behaviour with that method receives it.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && c.GetType().GetMethod(methodName, Host.Flags) != null)
                {
                    received = true;
                    Host.Call(c, methodName, value);
                }
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject go = new GameObject(name) { active = active, tag = tag };
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    go.components.Add(c.CloneTo(go));
                }
            }
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            go.transform.SetParent(parent, false);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(go.transform);
            }
            return go;
        }

        internal void Kill()
        {
            destroyed = true;
            Host.objects.Remove(this);
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Kill();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;
        internal bool started;

        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal Component CloneTo(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            c.awoken = false;
            c.started = false;
            return c;
        }

        // What the screen dump shows of this component, or null.
        internal virtual string Describe() { return null; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }

        // The method is found by name; a coroutine started so can be stopped by name.
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            return Host.StartRoutine(this, (IEnumerator)Host.Call(this, methodName, value), methodName);
        }

        public void StopCoroutine(string methodName) { Host.StopRoutines(this, methodName); }

        public void StopAllCoroutines() { Host.StopRoutines(this, null); }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = p == null ? scale : Divide(scale, p.lossyScale);
            }
        }

        static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * Quaternion.Euler(eulers);
            }
            else
            {
                rotation = Quaternion.Euler(eulers) * rotation;
            }
        }
    }
}
