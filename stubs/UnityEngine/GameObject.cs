// Stand-in for the Unity engine (UnityEngine): GameObject, its components, activation and destruction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true, m_InScene;

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components) AddComponent(type);
        }

        // inScene false makes an asset object: no messages, no updates, not found.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_InScene = inScene;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to
            // objects outside a UI.
            transform = new RectTransform { m_GameObject = this };
            m_Components.Add(transform);
            if (inScene) EngineHost.s_Roots.Add(transform);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy) Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            (c as Behaviour)?.Refresh();
            return c;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => m_Components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();

        public static GameObject Find(string name) => EngineHost.ActiveObjects().Find(g => g.name == name);

        // Marks a new copy's tree as in the scene, then sends Awake and OnEnable.
        internal void EnterScene()
        {
            MarkInScene();
            EngineHost.s_Roots.Add(transform);
            Refresh();
        }
        void MarkInScene()
        {
            m_InScene = true;
            foreach (Transform child in transform.m_Children) child.gameObject.MarkInScene();
        }

        // Brings the behaviours of this tree in line with its state (Awake, OnEnable, OnDisable).
        internal void Refresh()
        {
            for (int i = 0; i < m_Components.Count; i++) (m_Components[i] as Behaviour)?.Refresh();
            List<Transform> children = transform.m_Children;
            for (int i = 0; i < children.Count; i++) if (children[i].gameObject.m_Active) children[i].gameObject.Refresh();
        }

        // End-of-frame destruction: OnDisable for the whole tree, then OnDestroy.
        internal void DestroyNow()
        {
            if (m_Destroyed) return;
            transform.Siblings.Remove(transform);
            SetActive(false);
            Kill();
        }
        void Kill()
        {
            foreach (Component c in m_Components.ToArray())
            {
                if (c is Behaviour b && b.m_Awoken) EngineHost.Send(b, "OnDestroy");
                c.m_Destroyed = true;
            }
            m_Destroyed = true;
            foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.Kill();
        }
    }
}
