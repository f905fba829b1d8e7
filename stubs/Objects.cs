// Stand-in for the Unity engine: objects, components, behaviours and 2D transforms, only the members
// the game's scripts and example/ call. The frame loop that drives them is in EngineHost.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in 2D: each constructed GameObject registers in
    /// EngineHost.objects, components hang off their owner, and Destroy only flags objects, so the
    /// overloaded equality makes them read as null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Clones the object with its components and children, in the same active state.</summary>
        public static GameObject Instantiate(GameObject original) => original.Clone(null);

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame, this stub flags objects at once,
        /// and a destroyed component stays in its object's list.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                go.components.ForEach(c => c.destroyed = true);
                EngineHost.objects.Remove(go);
            }
            if (!ReferenceEquals(obj, null))
            {
                obj.destroyed = true;
            }
        }

        /// <summary>There is one scene and it is never unloaded, so every object already survives.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object tests false and equals null, as in the engine.
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Unity adds the type name in parentheses; this stub returns the name alone.
        /// </summary>
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the named method on every script of an active object, passing value when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                {
                    var m = EngineHost.Method(b.GetType(), methodName);
                    if (m != null)
                    {
                        var ps = m.GetParameters();
                        object arg = ps.Length == 0 ? null : value == null ? null : ps[0].ParameterType.IsEnum ? Enum.ToObject(ps[0].ParameterType, value) : Convert.ChangeType(value, ps[0].ParameterType);
                        EngineHost.Invoke(b, m, ps.Length == 0 ? new object[0] : new[] { arg });
                        received = true;
                    }
                }
            }
            if (!received)
            {
                EngineHost.Print($"[SendMessage] {methodName} has no receiver on {(activeInHierarchy ? "" : "inactive ")}{name}");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
            copy.transform.SetParent(parent);
            copy.transform.CopyFrom(transform);
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                // This is a shallow copy, so references to the original's own objects still point
                // at the original, whereas Unity remaps them to the clone.
                var cc = (Component)c.MemberwiseCopy();
                cc.gameObject = copy;
                if (cc is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                copy.components.Add(cc);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string value) => gameObject.CompareTag(value);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal object MemberwiseCopy() => MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Scripts. Awake, Start, Update, FixedUpdate and the physics messages are found by name and
    /// called by EngineHost; coroutines and invokes are named by method, as the scripts name them.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) => EngineHost.StartRoutine(this, methodName);

        public void StopCoroutine(string methodName) => EngineHost.StopRoutines(this, methodName);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => EngineHost.CancelInvokes(this, methodName);
    }

    /// <summary>
    /// Position, z angle and scale in 2D. A parent's position, z angle and scale apply to its
    /// children; eulerAngles.z reads back in 0..360, x and y as they were set.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        float localZ, eulerX, eulerY;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                SetParent(value);
                position = p;
            }
        }

        internal void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localZ = t.localZ;
            eulerX = t.eulerX;
            eulerY = t.eulerY;
        }

        public Transform GetChild(int index) => children[index];

        internal float worldZ => (parentTransform?.worldZ ?? 0) + localZ;

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 p = parentTransform?.lossyScale ?? Vector3.one;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return localPosition;
                }
                Vector3 s = parentTransform.lossyScale;
                Vector3 l = localPosition;
                return parentTransform.position + Rotate(new Vector3(l.x * s.x, l.y * s.y, l.z), parentTransform.worldZ);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parentTransform.lossyScale;
                Vector3 l = Rotate(value - parentTransform.position, -parentTransform.worldZ);
                localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z);
            }
        }

        public Vector3 eulerAngles
        {
            get
            {
                float z = worldZ % 360f;
                z = z < 0 ? z + 360f : z;
                return new Vector3(eulerX, eulerY, z >= 360f ? z - 360f : z);
            }
            set
            {
                // x and y are only stored and turn nothing, whereas Unity rotates in three
                // dimensions.
                eulerX = value.x;
                eulerY = value.y;
                localZ = value.z - (parentTransform?.worldZ ?? 0);
            }
        }

        public Vector3 right => Rotate(Vector3.right, worldZ);

        /// <summary>Turns position and angle about point; an axis along -z turns clockwise.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            angle = axis.z < 0 ? -angle : angle;
            position = point + Rotate(position - point, angle);
            localZ += angle;
        }

        internal static Vector3 Rotate(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
    }
}
