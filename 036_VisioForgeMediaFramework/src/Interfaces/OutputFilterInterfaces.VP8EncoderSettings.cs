// The VP8/VP9 encoder filter's settings that the editor's WebM output also hands over (see OutputFilterInterfaces.cs).
namespace VisioForge.MediaFramework.Interfaces
{
    public partial interface IVP8EncoderSettings
    {
        int SetQuality(int quality);

        int SetCPUUsed(int cpuUsed);

        int SetARNRType(int type);

        int SetDecimate(int decimate);

        int SetDropframeThreshold(int threshold);

        int SetErrorResilient(int enabled);

        int SetKeyframeMinInterval(int interval);

        int SetMinQuantizer(int quantizer);

        int SetMaxQuantizer(int quantizer);

        int SetOvershootPct(int percent);

        int SetUndershootPct(int percent);

        int SetResizeDownThreshold(int threshold);

        int SetStaticThreshold(int threshold);

        int SetTokenPartitions(int partitions);
    }
}
