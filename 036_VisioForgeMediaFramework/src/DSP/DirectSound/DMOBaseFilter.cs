using System;

namespace VisioForge.MediaFramework.DSP.DirectSound
{
    /// <summary>
    /// Base of the effects that run a DirectSound effect DMO: InitDMO creates the DMO object from its
    /// class id (pDMO, cast by each effect to its parameter interface), InitDS keeps the stream format.
    /// </summary>
    public abstract class DMOBaseFilter : BaseAudioEffect
    {
        protected object pDMO;

        protected DMOBaseFilter(bool enabled)
            : base(enabled)
        {
        }

        /// <summary>
        /// Creates the DMO; pDMO stays null where the class is not registered (no COM host).
        /// </summary>
        protected void InitDMO(Guid clsid)
        {
            try
            {
                var type = Type.GetTypeFromCLSID(clsid, false);
                pDMO = type == null || (type.IsCOMObject && !VisioForge.MediaFramework.FilterGraphTools.IsThisComObjectInstalled(clsid)) ? null : Activator.CreateInstance(type);
            }
            catch (Exception)
            {
                pDMO = null;
            }
        }

        /// <summary>
        /// Runs the DMO over the buffer in place (time stamps in 100 ns units). Returns false when
        /// the effect is off, outside its time window, or has no DMO (no COM host).
        /// </summary>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            if (!fEnabled)
            {
                return false;
            }

            bool noTimeLimits = (StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1);
            if (!noTimeLimits && (StartTime > currentTime || StopTime < currentTime))
            {
                return false;
            }

            var inPlace = pDMO as DirectShowLib.DMO.IMediaObjectInPlace;
            if (inPlace == null)
            {
                return false;
            }

            return inPlace.Process(bufferSize, buffer, currentTime * 10000, 0) >= 0;
        }

        protected void InitDS(int sampleRate, byte bits, byte channels, bool isFloat)
        {
            fSampleRate = sampleRate;
            fBits = bits;
            fChannels = channels;
            fFloat = isFloat;
        }
    }
}
