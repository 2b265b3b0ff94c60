/*
 * Groups an external device's acquisition settings (sample rate, buffer capacity) with an options
 * flag for adding an identifier to channel names.
 */
namespace UniversalDataRouter.Plugin.Interface.Entities
{
    public class ExternalDeviceSettingsModel
    {
        public DaqSettingsModel DaqSettings { get; set; }

        public OptionsModel Options { get; set; }


    }

    public class DaqSettingsModel
    {
        public double SampleRate { get; set; }

        public double BufferCapacity { get; set; }
    }

    public class OptionsModel
    {
        public bool AddIdentifierToChannelName { get; set; }
    }
}
