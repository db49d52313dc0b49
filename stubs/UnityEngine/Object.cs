// Stand-in for the Unity engine's UnityEngine.Object (the engine is the host; see README.md):
// a named thing that can be destroyed, cloned and kept across level loads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>True once Destroy has been called; a destroyed object compares equal to null.</summary>
        public bool IsDestroyed { get; private set; }

        /// <summary>Set by DontDestroyOnLoad: the player keeps the object when it rebuilds the scene.</summary>
        public bool KeptOnLoad { get; private set; }

        public static void Destroy(Object obj)
        {
            if (obj is null || obj.IsDestroyed) return;
            obj.IsDestroyed = true;
            obj.OnDestroyed();
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            if (obj is null) return;
            obj.KeptOnLoad = true;
            if (obj is Component c && c.gameObject is not null) c.gameObject.KeptOnLoad = true;
        }

        /// <summary>A copy of the object; a GameObject is copied with copies of its components.</summary>
        public static Object Instantiate(Object original)
        {
            if (original is null) return null;
            Object copy = original.CloneObject();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Hook for Destroy: a GameObject leaves the live list, a component its object.</summary>
        protected virtual void OnDestroyed() { }

        protected virtual Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.IsDestroyed = false;
            copy.KeptOnLoad = false;
            return copy;
        }

        public override string ToString() => name ?? GetType().Name;

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.IsDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDestroyed;
            bool bNull = b is null || b.IsDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsDestroyed;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }
}
