/*
 * Tells output data from error data, with Output as 0 and Error as 1.
 */
namespace VisioForge.MediaFramework.FFMPEGCore.Instance
{
    public enum DataType : int
    {
        Output,
        Error
    }
}
