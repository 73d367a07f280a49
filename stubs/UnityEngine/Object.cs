// Stand-in for the Unity engine (UnityEngine): Object, its null rules, Destroy and Instantiate.
#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public enum HideFlags { None, HideAndDontSave }

    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;
        public virtual string name { get => m_Name; set => m_Name = value; }
        public HideFlags hideFlags { get; set; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.m_Destroyed, yNull = y is null || y.m_Destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => exists != null;

        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued; a component passed here is left in place, where Unity
            // would remove it.
            if (obj is GameObject go) EngineHost.s_ToDestroy.Add(go);
        }
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = Cloner.CloneHierarchy(original as GameObject);
            copy.EnterScene();
            return copy as T;
        }
    }
}
