// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// behaviours and transforms, run by the simulated frame loop in Engine.cs. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(null, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform))
                    Engine.RemapFields(c, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)map[original];
        }

        public static void Destroy(Object obj) { Engine.toDestroy.Add(obj); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in Engine.objects.ToList())
            {
                if (!g.activeInHierarchy) continue;
                if (g is T found) return found;
                foreach (Component c in g.components)
                    if (c is T t) return t;
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.kept = true;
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
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, which returns a Coroutine handle for the
        /// started routine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time, -1)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(c => c.owner == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(c => c.owner == this && c.method == methodName); }
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, hidden;
        bool active = true;

        /// <summary>
        /// With no name given, this stub names the object "GameObject", unlike Unity, which names
        /// it "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        // A deep copy: every object, component and child, recorded in map from original to copy.
        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyLocal(transform, parent);
            foreach (Component c in components.Skip(1))
            {
                var clone = (Component)Engine.memberwiseClone.Invoke(c, null);
                clone.gameObject = copy;
                if (clone is MonoBehaviour m) m.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in transform)
                child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }
    }

    // 2D transform: rotation is the angle about z; world values compose through the parents.
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        float localAngle;
        Vector3 scale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                float angle = worldAngle;
                Vector3 lossy = lossyScale;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                localAngle = angle - (value == null ? 0 : value.worldAngle);
                Vector3 p = value == null ? Vector3.one : value.lossyScale;
                scale = new Vector3(lossy.x / p.x, lossy.y / p.y, lossy.z / p.z);
            }
        }

        internal void CopyLocal(Transform from, Transform parent)
        {
            parentTransform = parent;
            parent?.children.Add(this);
            local = from.local;
            localAngle = from.localAngle;
            scale = from.scale;
        }

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Quaternion localRotation { get { return new Quaternion(localAngle); } set { localAngle = value.angle; } }
        public Quaternion rotation { get { return new Quaternion(worldAngle); } set { localAngle = value.angle - (parent == null ? 0 : parent.worldAngle); } }
        internal float worldAngle { get { return localAngle + (parent == null ? 0 : parent.worldAngle); } }

        public Vector3 lossyScale
        {
            get
            {
                if (parent == null) return scale;
                Vector3 p = parent.lossyScale;
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parent == null) return local;
                Vector3 s = parent.lossyScale;
                return parent.position + Vector3.Rotate(new Vector3(local.x * s.x, local.y * s.y, local.z * s.z), parent.worldAngle);
            }
            set
            {
                if (parent == null) { local = value; return; }
                Vector3 s = parent.lossyScale;
                Vector3 v = Vector3.Rotate(value - parent.position, -parent.worldAngle);
                local = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
