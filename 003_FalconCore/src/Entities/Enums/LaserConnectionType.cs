/*
 * Lists the laser connection kinds, each with a Display name for the user interface. Members take
 * implicit values 0 to 5 in declaration order, so inserting one in the middle shifts every later
 * value.
 */
using System.ComponentModel.DataAnnotations;

namespace Falcon.Core.Entities.Enums
{
    public enum LaserConnectionType
    {
        [Display(Name = "None")]
        None,
        [Display(Name = "3D Disto")]
        LeicaDisto3D,
        [Display(Name = "LT-2D3D")]
        LT2D3D,
        [Display(Name = "LT2D3D - LE Bluetooth")]
        LT2D3DLowEnergy,
        [Display(Name = "3D Disto (Direct Connect)")]
        LeicaDisto3DDirect,
        [Display(Name = "Leica - S910 (Direct Connect)")]
        LeicaS910Direct
    }
}
