// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, Transform/RectTransform, Camera and audio value holders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool m_Awoken, m_On, m_Started;
        public bool enabled { get => m_Enabled; set { m_Enabled = value; Refresh(); } }

        // Awake once the object is active in the scene; OnEnable/OnDisable when "active and enabled" changes.
        internal void Refresh()
        {
            if (m_Destroyed) return;
            bool live = m_GameObject.m_InScene && m_GameObject.activeInHierarchy;
            if (live && !m_Awoken)
            {
                m_Awoken = true;
                EngineHost.Send(this, "Awake");
                live = m_GameObject.activeInHierarchy;
            }
            if (!live) (this as MonoBehaviour)?.StopAllCoroutines();
            bool on = live && m_Enabled;
            if (on == m_On) return;
            m_On = on;
            EngineHost.Send(this, on ? "OnEnable" : "OnDisable");
        }
    }

    // Positions and angles add up along the parents; rotation and scale do not move children.
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        public Transform parent => m_Parent;
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        internal List<Transform> Siblings => m_Parent is null ? EngineHost.s_Roots : m_Parent.m_Children;

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 position
        {
            get => m_Parent is null ? localPosition : m_Parent.position + localPosition;
            set => localPosition = m_Parent is null ? value : value - m_Parent.position;
        }
        public Vector3 eulerAngles
        {
            get => m_Parent is null ? localEulerAngles : m_Parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = m_Parent is null ? value : value - m_Parent.eulerAngles;
        }
        public Quaternion localRotation { get => Quaternion.Euler(localEulerAngles); set => localEulerAngles = value.eulerAngles; }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        public void SetAsLastSibling()
        {
            if (Siblings.Remove(this)) Siblings.Add(this);
        }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, euler = eulerAngles;
            bool wasActive = gameObject.activeInHierarchy;
            Siblings.Remove(this);
            m_Parent = parent;
            if (parent is not null || gameObject.m_InScene) Siblings.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = euler;
            }
            if (wasActive != gameObject.activeInHierarchy) gameObject.Refresh();
        }
    }

    // anchoredPosition is localPosition's x and y.
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 sizeDelta { get; set; }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first enabled camera found on an active object, parents before children,
        /// with no tag check, unlike Unity, which looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => EngineHost.ActiveObjects().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        /// <summary>
        /// Returns its input unchanged, where Unity projects the screen point through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        /// <summary>
        /// Nothing plays on its own when the source wakes or is enabled here, though Unity starts
        /// the clip then when this is true.
        /// </summary>
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        /// <summary>
        /// Only sets a flag: isPlaying then stays true until Stop, where in Unity it turns false
        /// when a clip without loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) => isPlaying = true;
    }
}
