// Stands in for DirectShowLib: the analog tuner, crossbar, dropped-frames and video decoder calls the capture slave
// and core make (IAMTVTuner, IAMCrossbar, IAMDroppedFrames, IAMAnalogVideoDecoder), with the SDK's HRESULT returns.
// No device implements them here: a graph on this machine finds no tuner or crossbar.
namespace DirectShowLib
{
    public partial interface IAMTVTuner
    {
        int put_Channel(int lChannel, AMTunerSubChannel lVideoSubChannel, AMTunerSubChannel lAudioSubChannel);

        int get_Channel(out int plChannel, out AMTunerSubChannel plVideoSubChannel, out AMTunerSubChannel plAudioSubChannel);

        int ChannelMinMax(out int lChannelMin, out int lChannelMax);

        int put_CountryCode(int lCountryCode);

        int get_CountryCode(out int plCountryCode);

        int SignalPresent(out AMTunerSignalStrength plSignalStrength);

        int put_Mode(AMTunerModeType lMode);

        int get_Mode(out AMTunerModeType plMode);

        int GetAvailableModes(out AMTunerModeType plModes);

        int get_TVFormat(out AnalogVideoStandard plAnalogVideoStandard);

        int get_NumInputConnections(out int plNumInputConnections);

        int put_InputType(int lIndex, TunerInputType inputType);

        int get_InputType(int lIndex, out TunerInputType pInputType);

        int get_ConnectInput(out int plIndex);

        int get_VideoFrequency(out int lFreq);

        int get_AudioFrequency(out int lFreq);
    }

    public partial interface IAMCrossbar
    {
        int get_PinCounts(out int OutputPinCount, out int InputPinCount);

        int CanRoute(int OutputPinIndex, int InputPinIndex);

        int Route(int OutputPinIndex, int InputPinIndex);

        int get_IsRoutedTo(int OutputPinIndex, out int InputPinIndex);

        int get_CrossbarPinInfo(bool IsInputPin, int PinIndex, out int PinIndexRelated, out PhysicalConnectorType PhysicalType);
    }

    public partial interface IAMDroppedFrames
    {
        int GetNumDropped(out int plDropped);

        int GetNumNotDropped(out int plNotDropped);
    }

    public partial interface IAMAnalogVideoDecoder
    {
        int put_TVFormat(AnalogVideoStandard lAnalogVideoStandard);
    }
}
