/*
 * Callback signature that passes integer sample data with its Y bounds, sample count and channel
 * count.
 */
namespace VisioForge.MediaFramework.DSP
{
    public delegate void TDCVisualNotifyEvent(object Sender, int[] Data, int MinY, int MaxY, int NumSamples, int Channels);
}
