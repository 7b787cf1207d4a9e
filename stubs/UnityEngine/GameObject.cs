// Stand-in for the Unity engine (not the real engine): GameObject, Component, Behaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>
        /// Set on a root: a prefab asset (outside the scene) or kept across scene loads.
        /// </summary>
        internal bool asset, kept;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            this.components.Add(new Transform { go = this });
            EngineHost.objects.Add(this);
        }

        public Transform transform => (Transform)this.components[0];
        public bool activeSelf => this.active;
        public bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => this.transform.root.gameObject.asset;

        public void SetActive(bool value)
        {
            if (this.active != value)
            {
                this.active = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Brings every behaviour of this object and its children in line with its state: Awake,
        /// OnEnable and OnDisable as needed.
        /// </summary>
        internal void Refresh()
        {
            foreach (Component c in this.components.ToArray())
            {
                c.Refresh();
            }
            foreach (Transform child in this.transform)
            {
                child.gameObject.Refresh();
            }
        }

        public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (this.GetComponent(required.m_Type0) == null)
                {
                    this.AddComponent(required.m_Type0);
                }
            }
            Component c = this.Add(type);
            c.Refresh();
            return c;
        }

        /// <summary>
        /// Adds without waking; a RectTransform takes the place of the Transform, keeping its values,
        /// parent and children.
        /// </summary>
        internal Component Add(Type type)
        {
            Transform old = this.transform;
            if (typeof(Transform).IsAssignableFrom(type) && (type == old.GetType() || type == typeof(Transform)))
            {
                return old;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (c is Transform t)
            {
                CopyFields(old, t, new Dictionary<Object, Object>());
                t.parentT = old.parentT;
                t.children = old.children;
                t.parentT?.children.Insert(t.parentT.children.IndexOf(old), t);
                t.parentT?.children.Remove(old);
                t.children.ForEach(child => child.parentT = t);
                this.components[0] = t;
                return t;
            }
            this.components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)this.GetComponent(typeof(T));
        public Component GetComponent(Type type) => this.components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => this.components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            this.Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (includeInactive || this.activeInHierarchy)
            {
                found.AddRange(this.components.OfType<T>());
                foreach (Transform child in this.transform)
                {
                    child.gameObject.Collect(found, includeInactive);
                }
            }
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => this.go;
        /// <summary>
        /// As in the engine, a destroyed component has no transform to reach.
        /// </summary>
        public Transform transform => this.destroyed ? throw new MissingReferenceException(this.GetType().Name + " has been destroyed.") : this.go.transform;

        public T GetComponent<T>() => this.go.GetComponent<T>();
        public T[] GetComponents<T>() => this.go.GetComponents<T>();
        public bool CompareTag(string tag) => this.go.tag == tag;
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => this.go.GetComponentsInChildren<T>(includeInactive);

        internal virtual void Refresh()
        {
        }

        internal virtual void Shutdown()
        {
            this.destroyed = true;
        }

        /// <summary>
        /// Called once a frame for each component of an active scene object (behaviours only when
        /// enabled), after LateUpdate: the engine's own per-frame work.
        /// </summary>
        internal virtual void EngineFrame(float dt)
        {
        }
    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;
        [NonSerialized] internal bool awoken, running, started;

        public bool enabled
        {
            get { return this.enabledValue; }
            set
            {
                if (this.enabledValue != value)
                {
                    this.enabledValue = value;
                    this.Refresh();
                }
            }
        }

        private bool Live => !this.destroyed && this.go.activeInHierarchy && !this.go.IsAsset;

        /// <summary>
        /// Awake on first activation, then OnEnable/OnDisable as the active and enabled state
        /// changes; deactivation stops the coroutines. Waits while a scene is being built.
        /// </summary>
        internal override void Refresh()
        {
            if (EngineHost.building)
            {
                return;
            }
            if (this.Live && !this.awoken)
            {
                this.awoken = true;
                this.Send("Awake");
            }
            bool run = this.Live && this.awoken && this.enabledValue;
            if (run != this.running)
            {
                this.running = run;
                this.Send(run ? "OnEnable" : "OnDisable");
            }
            if (!this.Live)
            {
                EngineHost.routines.RemoveAll(r => r.owner == this);
            }
        }

        internal override void Shutdown()
        {
            if (this.running)
            {
                this.running = false;
                this.Send("OnDisable");
            }
            if (this.awoken)
            {
                this.Send("OnDestroy");
            }
            base.Shutdown();
            EngineHost.routines.RemoveAll(r => r.owner == this);
        }
    }

    /// <summary>
    /// World position is the parent's world position plus the local position; rotation is kept as
    /// set, with no rotation maths.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get { return this.parentT == null ? this.localPosition : this.parentT.position + this.localPosition; }
            set { this.localPosition = this.parentT == null ? value : value - this.parentT.position; }
        }

        internal Vector3 lossyScale => this.parentT == null ? this.localScale : Vector3.Scale(this.parentT.lossyScale, this.localScale);

        public Transform parent
        {
            get { return this.parentT; }
            set { this.SetParent(value); }
        }

        public Transform root => this.parentT == null ? this : this.parentT.root;
        public Vector3 forward => this.rotation * Vector3.forward;

        /// <summary>
        /// Turns the forward axis to the target, keeping the world's up (no roll).
        /// </summary>
        public void LookAt(Transform target)
        {
            Vector3 d = (target.position - this.position).normalized;
            double yaw = Math.Atan2(d.x, d.z) / 2, pitch = -Math.Asin(d.y) / 2;
            this.rotation = new Quaternion(0f, (float)Math.Sin(yaw), 0f, (float)Math.Cos(yaw)) * new Quaternion((float)Math.Sin(pitch), 0f, 0f, (float)Math.Cos(pitch));
        }

        /// <summary>
        /// The child by name, or by a path of names separated by '/'.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.Find(c => c.name == part);
            }
            return found;
        }

        public void SetParent(Transform parent) => this.SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = this.position;
            this.parentT?.children.Remove(this);
            this.parentT = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                this.position = world;
            }
            this.go.Refresh();
        }

        public IEnumerator GetEnumerator() => this.children.ToArray().GetEnumerator();
    }

    /// <summary>
    /// Anchors are not modelled: the anchored position is the local position, and the rectangle
    /// (sizeDelta big) is centred on it.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Rect rect => new Rect(-this.sizeDelta / 2f, this.sizeDelta);

        public Vector2 anchoredPosition
        {
            get { return this.localPosition; }
            set { this.localPosition = new Vector3(value.x, value.y, this.localPosition.z); }
        }
    }
}
