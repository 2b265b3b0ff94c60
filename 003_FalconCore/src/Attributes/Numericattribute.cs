/*
 * Attribute with a Label and integer MinValue and MaxValue; nothing here checks that MinValue is
 * at most MaxValue.
 */
using System;

namespace Falcon.Core.Attributes
{
    public class NumericAttribute : Attribute
    {
        public string Label { get; set; }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
    }
}
