// Stands in for the Unity engine's serialization and editor attributes (markers only; nothing reads
// them but RequireComponent, which AddComponent honours).
using System;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute { }

    public sealed class HideInInspector : Attribute { }

    [AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute (string header) { }
    }

    [AttributeUsage (AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute (string tooltip) { }
    }

    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>AddComponent adds the required component first when the object lacks it.</summary>
    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type requiredComponent;

        public RequireComponent (Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }

    /// <summary>Callbacks around (de)serialization of the implementing object.</summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize ();
        void OnAfterDeserialize ();
    }
}

// Named by a `using` only.
namespace UnityEngine.Serialization { }
