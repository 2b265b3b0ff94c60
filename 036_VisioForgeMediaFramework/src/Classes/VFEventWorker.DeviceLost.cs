namespace VisioForge.MediaFramework.Classes
{
    using System;

    using DirectShowLib;

    /// <summary>
    /// The capture slave's device-lost notice: the graph reports its capture device removed (EC_DEVICE_LOST with 0),
    /// once until <see cref="DirectXReset"/> re-arms it for the next graph.
    /// </summary>
    public partial class VFEventWorker
    {
        private const EventCode DeviceLostCode = (EventCode)0x1F;

        private bool deviceLost;

        public VFEventWorker()
        {
            this.OnDSEventCode += this.CheckDeviceLost;
        }

        public event EventHandler OnDeviceLost;

        /// <summary>Forgets a device loss already reported, before the graph is torn down or built again.</summary>
        public void DirectXReset()
        {
            this.deviceLost = false;
        }

        private void CheckDeviceLost(object sender, DSEventCodeEventArgs e)
        {
            if (e.EventCode != DeviceLostCode || e.Param2 != IntPtr.Zero || this.deviceLost)
            {
                return;
            }

            this.deviceLost = true;
            this.OnDeviceLost?.Invoke(this, EventArgs.Empty);
        }
    }
}
