using System;

namespace Falcon.Core.Annotations
{
    /// <summary>
    /// Marks a parameter, field or return value that is never null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
