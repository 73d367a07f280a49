// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent with the persistent calls its prefab sets.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        internal GameObject m_Owner;
        internal object[][] m_Calls = new object[0][];

        // Each call [type, method, arg?] goes to the nearest component of that type on the owner or its ancestors.
        public void Invoke()
        {
            foreach (object[] call in m_Calls)
                EngineHost.Call(() =>
                {
                    Type type = Prefab.FindType((string)call[0]);
                    Component target = null;
                    for (Transform t = m_Owner ? m_Owner.transform : null; t != null && target == null; t = t.parent)
                        target = t.gameObject.GetComponent(type);
                    if (target == null) throw new MissingMemberException($"UnityEvent of {m_Owner?.name}: no {call[0]} on it or above");
                    MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == (string)call[1] && m.GetParameters().Length == call.Length - 2)
                        ?? throw new MissingMethodException(type.Name, (string)call[1]);
                    object[] args = call.Skip(2).Select(a => Arg(a, method.GetParameters()[0].ParameterType)).ToArray();
                    method.Invoke(target, args);
                });
        }

        static object Arg(object value, Type type)
            => type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
