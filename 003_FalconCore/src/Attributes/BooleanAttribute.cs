/*
 * Attribute with a single settable Label string and no behavior of its own.
 */
using System;

namespace Falcon.Core.Attributes
{
    public class BooleanAttribute : Attribute
    {
        public string Label { get; set; }
    }
}
