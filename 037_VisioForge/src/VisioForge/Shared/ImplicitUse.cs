using System;

// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedType.Global

#pragma warning disable CS1591

namespace VisioForge.Shared
{
    /// <summary>
    /// Members are bit flags and may be combined with bitwise OR.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines bits 4, 1 and 2, giving 7.
        /// </summary>
        Default = InstantiatedWithFixedConstructorSignature | Access | Assign,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// WithMembers is 1 | 2 = 3, covering the type and its members.
        /// </summary>
        WithMembers = Itself | Members
    }
}

namespace VisioForge.Shared
{
    /// <summary>
    /// Marks a parameter, field or result that must not be null (a code-analysis hint only).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
