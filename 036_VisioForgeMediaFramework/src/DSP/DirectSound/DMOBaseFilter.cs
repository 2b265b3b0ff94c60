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
                pDMO = type == null ? null : Activator.CreateInstance(type);
            }
            catch (Exception)
            {
                pDMO = null;
            }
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
