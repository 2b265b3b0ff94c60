namespace UniversalDataRouter.Plugin.Interface.Entities.Data
{
    /// <summary>
    /// NTP time stamp: whole seconds since 1900-01-01 and the binary fraction of a second.
    /// </summary>
    public struct NtpTimeStamp
    {
        public NtpTimeStamp(uint seconds, uint fraction)
        {
            Seconds = seconds;
            Fraction = fraction;
        }

        public uint Seconds { get; }
        public uint Fraction { get; }
    }
}
