// Stand-in for the Unity engine (UnityEngine): EngineHost, the host's hooks to run frames and deliver input (not a Unity API).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<Transform> s_Roots = new List<Transform>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly List<GameObject> s_ToDestroy = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Roots => s_Roots.ConvertAll(t => t.gameObject);

        public static void Step()
        {
            Time.frameCount++;
            Time.s_Time += Time.deltaTime;
            Time.s_Unscaled += FrameTime;
            List<Behaviour> live = Live();
            foreach (Behaviour b in live)
                if (b.m_On && !b.m_Started)
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            // Only Start and Update are sent each frame here; Unity also calls FixedUpdate and
            // LateUpdate.
            foreach (Behaviour b in live) if (b.m_On && b.m_Started) Send(b, "Update");
            foreach (Coroutine c in s_Coroutines.ToArray()) c.Step();
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Invokes.RemoveAll(i => i.m_Owner.m_Destroyed);
            foreach (Invocation i in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(i) || !Time.Due(Time.s_Time, i.m_At)) continue;
                if (i.m_Repeat < 0) s_Invokes.Remove(i);
                else i.m_At += i.m_Repeat;
                MethodInfo m = Method(i.m_Owner.GetType(), i.m_Name);
                Call(() => m.Invoke(i.m_Owner, null));
            }
            while (s_ToDestroy.Count > 0)
            {
                GameObject go = s_ToDestroy[0];
                s_ToDestroy.RemoveAt(0);
                go.DestroyNow();
            }
            Input.s_ButtonUp = false;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3); n > 0; n--) Step();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour b in Live()) Send(b, "OnApplicationPause", paused);
        }

        public static void Click(GameObject go)
        {
            // The pointer is set to the object's world position, not a screen point; since
            // Camera.ScreenToWorldPoint returns its input, converting it gives that position back.
            Input.mousePosition = go.transform.position;
            Handle<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
            Input.s_ButtonUp = true;
        }

        public static void Drag(GameObject source, GameObject target)
        {
            Input.mousePosition = source.transform.position;
            Handle<IBeginDragHandler>(source, h => h.OnBeginDrag(new PointerEventData()));
            Step();
            Input.mousePosition = target.transform.position;
            Handle<IDropHandler>(target, h => h.OnDrop(new PointerEventData()));
            Input.s_ButtonUp = true;
        }

        // The handlers on go, else on its nearest ancestor that has any.
        static void Handle<T>(GameObject go, Action<T> call)
        {
            for (Transform t = go.transform; t is not null; t = t.m_Parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers) Call(() => call(h));
                return;
            }
        }

        // The scene's active objects, parents before children.
        internal static List<GameObject> ActiveObjects()
        {
            var found = new List<GameObject>();
            void Add(Transform t)
            {
                if (!t.gameObject.m_Active) return;
                found.Add(t.gameObject);
                t.m_Children.ForEach(Add);
            }
            s_Roots.ForEach(Add);
            return found;
        }

        static List<Behaviour> Live() => ActiveObjects().SelectMany(g => g.m_Components).OfType<Behaviour>().Where(b => b.m_On).ToList();

        // The most-derived method of that name, of any visibility.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!s_Methods.TryGetValue((type, name), out MethodInfo m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; m == null && t != null; t = t.BaseType) m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name);
                s_Methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Send(Behaviour b, string message, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m != null) Call(() => m.Invoke(b, arg == null ? null : new[] { arg }));
        }

        // Runs script code; an exception is logged and the frame goes on.
        internal static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }
    }
}
