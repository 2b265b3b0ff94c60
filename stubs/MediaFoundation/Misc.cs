// Stands in for the Media Foundation .NET wrapper's MediaFoundation.Misc namespace (attributes and small types).
using System;

namespace MediaFoundation.Misc
{
    /// <summary>Names the native type a managed declaration stands for (documentation only).</summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Field)]
    public sealed class UnmanagedNameAttribute : Attribute
    {
        public UnmanagedNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
