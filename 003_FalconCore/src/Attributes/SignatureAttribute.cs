/*
 * Marker attribute with no members; its presence is the only information it carries.
 */
using System;

namespace Falcon.Core.Attributes
{
    public class SignatureAttribute : System.Attribute
    {
    }
}
