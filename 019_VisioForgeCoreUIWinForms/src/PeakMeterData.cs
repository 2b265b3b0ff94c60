/*
 * Groups three mutable integer fields in a value type with no methods; copies are independent.
 */
namespace VisioForge.Core.UI.WinForms
{
    internal struct PeakMeterData
    {
        public int Value;

        public int Falloff;

        public int Speed;
    }
}
