using Falcon.Core.Activities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Device.Disto3DDirect
{
    /// <summary>
    /// The 3D Disto reached directly over USB or its own Wi-Fi; it keeps the base's tilt handling.
    /// </summary>
    public class Disto3DDirectDevice : BaseDirectDistoDevice
    {
        public Disto3DDirectDevice(DirectConnectionType connectionType, IProvideJobData jobData, IDisplayUserMessage userMessage) : base(connectionType, jobData, userMessage)
        {
        }

        public override bool TurnOnAfterMeasure
        {
            get { return false; }
        }

        protected override string GetSSIDStart()
        {
            return "3D Disto";
        }

        public override string DeviceName
        {
            get { return "3D Disto"; }
        }
    }
}
