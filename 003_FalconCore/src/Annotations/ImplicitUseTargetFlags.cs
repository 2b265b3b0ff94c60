using System;

namespace Falcon.Core.Annotations
{
    /// <summary>
    /// Specify what is considered to be used implicitly
    /// when marking an attribute with <see cref="MarkupExtensions.MeansImplicitUseAttribute"/>.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself (1). WithMembers is 1 | 2 = 3.
        /// </summary>
        Default = Itself,
        Itself = 1,

        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 2,

        /// <summary> Entity marked with attribute and all its members considered used </summary>
        WithMembers = Itself | Members
    }
}
