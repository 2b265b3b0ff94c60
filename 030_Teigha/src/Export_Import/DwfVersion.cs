/*
 * Three DWF versions with ascending values 42, 55 and 600, so comparisons rank Dwf_v42 below
 * Dwf_v55 below Dwf_v60.
 */
namespace Teigha.Export_Import
{
    public enum DwfVersion
    {
        Dwf_v42 = 42,
        Dwf_v55 = 55,
        Dwf_v60 = 600
    }
}
