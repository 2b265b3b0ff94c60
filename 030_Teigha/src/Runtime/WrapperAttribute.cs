using System;

namespace Teigha.Runtime
{
    /// <summary>
    /// Names the native type that a managed type or member wraps, e.g. [Wrapper("OdDb::TextHorzMode")].
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class WrapperAttribute : Attribute
    {
        public WrapperAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The native name given to the attribute.
        /// </summary>
        public string Name { get; }
    }
}
