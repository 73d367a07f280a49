// Stand-in for the Unity engine (UnityEngine): MonoBehaviour coroutines and Invoke, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        // The one argument is converted to the method's parameter type (AdManager passes an int for a float).
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var method = EngineHost.Method(GetType(), methodName);
            // A name with no such method throws here, where Unity only logs an error that the
            // coroutine could not start.
            var parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) };
            return Begin((IEnumerator)method.Invoke(this, args), methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!m_GameObject.m_InScene || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine not started: '" + name + "' is inactive");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            EngineHost.s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.m_Done = true;
        }
        public void StopCoroutine(string methodName) => Stop(methodName);
        public void StopAllCoroutines() => Stop(null);
        void Stop(string methodName)
        {
            foreach (Coroutine c in EngineHost.s_Coroutines)
                if (ReferenceEquals(c.m_Owner, this) && (methodName == null || c.m_Name == methodName)) c.m_Done = true;
        }

        public void Invoke(string methodName, float time) => Schedule(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Schedule(methodName, time, repeatRate);
        public void CancelInvoke() => EngineHost.s_Invokes.RemoveAll(i => ReferenceEquals(i.m_Owner, this));
        public void CancelInvoke(string methodName) => EngineHost.s_Invokes.RemoveAll(i => ReferenceEquals(i.m_Owner, this) && i.m_Name == methodName);
        void Schedule(string methodName, float time, float repeatRate)
            => EngineHost.s_Invokes.Add(new Invocation { m_Owner = this, m_Name = methodName, m_At = Time.s_Time + time, m_Repeat = repeatRate });
    }

    // A pending Invoke (m_Repeat < 0) or InvokeRepeating, due at scaled time m_At.
    sealed class Invocation
    {
        internal MonoBehaviour m_Owner;
        internal string m_Name;
        internal double m_At;
        internal float m_Repeat;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) => m_Seconds = seconds;
    }

    // Run as a nested routine: it waits until its unscaled time has come.
    public class WaitForSecondsRealtime : IEnumerator
    {
        readonly double m_At;
        public WaitForSecondsRealtime(float time) => m_At = Time.s_Unscaled + time;
        public object Current => null;
        public bool MoveNext() => !Time.Due(Time.s_Unscaled, m_At);
        public void Reset() { }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly string m_Name;
        internal bool m_Done;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        Func<bool> m_Waiting;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Name = methodName;
            m_Stack.Push(routine);
        }

        // Runs the routine, and the routines it yields, up to its next wait; nothing while it still waits.
        internal void Step()
        {
            if (m_Waiting != null && m_Waiting()) return;
            while (!m_Done)
            {
                IEnumerator e = m_Stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); m_Done = true; return; }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) m_Done = true;
                    continue;
                }
                if (e.Current is IEnumerator inner) { m_Stack.Push(inner); continue; }
                m_Waiting = Wait(e.Current);
                return;
            }
        }

        static Func<bool> Wait(object y)
        {
            switch (y)
            {
                case WaitForSeconds w: double at = Time.s_Time + w.m_Seconds; return () => !Time.Due(Time.s_Time, at);
                // Every other yield resumes on the next Step, null included; yielding a Coroutine
                // also waits just one frame, not until that coroutine ends as in Unity.
                default: int frame = Time.frameCount; return () => Time.frameCount == frame;
            }
        }
    }
}
