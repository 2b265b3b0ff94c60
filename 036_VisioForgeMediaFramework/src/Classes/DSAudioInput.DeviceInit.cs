namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    using Serilog;

    public partial class DSAudioInput
    {
        /// <summary>
        /// Creates the filter wrapper logging to <paramref name="logger"/>.
        /// </summary>
        public DSAudioInput(ILogger logger)
            : base(logger)
        {
            this.FilterCategory = DirectShowLib.FilterCategory.AudioInputDevice;
        }

        /// <summary>
        /// The device's path; when set, the device is looked up by it instead of by name.
        /// </summary>
        public string DevicePath { get; set; }

        /// <summary>
        /// Name and format of the device whose clock this input follows, if any.
        /// </summary>
        public string MasterDevice { get; set; }

        public string MasterDeviceFormat { get; set; }

        /// <summary>
        /// The format interface of the device's audio output; null until InitIntf finds it.
        /// </summary>
        public IAMStreamConfig Intf { get; private set; }

        /// <summary>
        /// Adds the device by its path when one is given, otherwise by name.
        /// </summary>
        public new bool Init(IFilterGraph2 filterGraph)
        {
            return string.IsNullOrEmpty(this.DevicePath) ? base.Init(filterGraph) : this.InitDeviceByPath(filterGraph, this.DevicePath);
        }

        /// <summary>
        /// Takes the format interface of the device's audio output; false when it has none.
        /// </summary>
        public bool InitIntf()
        {
            this.FindOutput(out IPin output);
            this.Intf = output as IAMStreamConfig;
            return this.Intf != null;
        }

        /// <summary>
        /// The device's audio output (capture) pin.
        /// </summary>
        public bool FindOutput(out IPin outputPin)
        {
            outputPin = this.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio) ?? this.GetFreePin(PinDirection.Output);
            return outputPin != null;
        }
    }
}
