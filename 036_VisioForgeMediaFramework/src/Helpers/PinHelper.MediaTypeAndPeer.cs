namespace VisioForge.MediaFramework
{
    using System;

    using DirectShowLib;

    /// <summary>
    /// Pin helpers the player core (032) calls: a pin's media type, its peer, and its audio format with the
    /// float flag.
    /// </summary>
    public static partial class PinHelper
    {
        /// <summary>The connection's media type, or for a free pin the first type it offers; null when it has none.</summary>
        public static void GetPinMediaType(IPin pin, out AMMediaType mediaType)
        {
            mediaType = GetConnectionType(pin);
            if (mediaType != null || pin == null || pin.EnumMediaTypes(out IEnumMediaTypes types) != 0 || types == null)
            {
                return;
            }

            var found = new AMMediaType[1];
            if (types.Next(1, found, IntPtr.Zero) == 0)
            {
                mediaType = found[0];
            }

            VisioForge.Shared.ComHelper.ReleaseComObject(types);
        }

        /// <summary>The pin on the other end of the connection, or null.</summary>
        public static IPin PinConnectedTo(IPin pin)
        {
            IPin peer = null;
            pin?.ConnectedTo(out peer);
            return peer;
        }

        /// <summary>The audio format of a pin, with <paramref name="isFloat"/> set for IEEE float samples.</summary>
        public static void GetPinAudioInfo(IPin pin, out int channels, out int sampleRate, out int bitsPerSample, out bool isFloat)
        {
            GetPinAudioInfo(pin, out WaveFormatEx info);
            channels = info.nChannels;
            sampleRate = info.nSamplesPerSec;
            bitsPerSample = info.wBitsPerSample;
            isFloat = info.wFormatTag == 3;
        }
    }
}
