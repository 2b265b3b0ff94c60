using System;

using VisioForge.Shared.MFT;

namespace VisioForge.Shared
{
    /// <summary>
    /// Which Media Foundation encoders this machine has, written from the editor's MP4 v11 query: the native MFT
    /// library answers through GetEncodersAvailable; where it can't be loaded, none is available.
    /// </summary>
    public class FiltersAvailableInfo
    {
        public FiltersAvailableInfo(VFMFEncodersAvailableInfo encoders)
        {
            Encoders = encoders;
        }

        public VFMFEncodersAvailableInfo Encoders { get; }
    }

    /// <summary>
    /// The encoders the native MFT library reports.
    /// </summary>
    public class MFTEncoders
    {
        public MFTEncoders(VFMFEncodersAvailableInfo info)
        {
            Info = info;
        }

        public VFMFEncodersAvailableInfo Info { get; }
    }

    public static class MFTFilterEnum
    {
        public static FiltersAvailableInfo GetFiltersAvailable(out MFTEncoders encoders)
        {
            var info = default(VFMFEncodersAvailableInfo);
            try
            {
                if (Environment.Is64BitProcess)
                {
                    MFT64.GetEncodersAvailable(ref info);
                }
                else
                {
                    MFT86.GetEncodersAvailable(ref info);
                }
            }
            catch (DllNotFoundException)
            {
                info = default(VFMFEncodersAvailableInfo);
            }

            encoders = new MFTEncoders(info);
            return new FiltersAvailableInfo(info);
        }
    }
}
