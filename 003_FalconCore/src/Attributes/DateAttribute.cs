/*
 * Attribute with a Label and flags for showing time and for allowing null.
 */
using System;

namespace Falcon.Core.Attributes
{
    public class DateAttribute: Attribute
    {
        public string Label { get; set; }
        public bool DisplayTime { get; set; }
        public bool AllowNull { get; set; }
    }
}
