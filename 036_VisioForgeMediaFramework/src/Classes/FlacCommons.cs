namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Some common values used by FLAC related classes
    /// </summary>
    internal static class FlacCommons
    {
        /// <summary>
        /// Indexed by the 4-bit block-size code in a FLAC frame header. Codes 6 and 7 hold 0
        /// because the size is read from extra bytes at the end of the header.
        /// </summary>
        internal static int[] StaticBlockSizeSamples = new[]
        {
            0, //0 : reserved
            192, //1 : 192 samples
            576, //2 : 576 samples
            1152, //3 : 1152 samples
            2304, //4 : 2304 samples
            4608, //5 : 4608 samples
            0, //6 : "See end of header"
            0, //7 : "See end of header"
            256, //8 : 256 samples
            512, //9 : 512 samples
            1024, //10 : 1024 samples
            2048, //11 : 2048 samples
            4096, //12 : 4096 samples
            8192, //13 : 8192 samples
            16384, //14 : 16384 samples
            32768 //15 : 32768 samples		
        };

        /// <summary>
        /// Indexed by the 4-bit sample-rate code. A 0 means the rate comes from STREAMINFO or from
        /// trailing header bytes, or that the code is invalid (1111), so callers must not use 0 as
        /// a rate.
        /// </summary>
        internal static int[] StaticSampleRates = new[] {
            0, // 0000: get from StreamInfo metadata block
            88200, // 0001 : 88.2kHz
            176400, // 0010 : 176.4kHz
            192000, // 0011 : 192kHz
            8000, // 0100 : 8kHz
            16000, // 0101 : 16kHz
            22050, // 0110 : 22.05kHz
            24000, // 0111 : 24kHz
            32000, // 1000 : 32kHz
            44100, // 1001 : 44.1kHz
            48000, // 1010 : 48kHz
            96000, // 1011 : 96kHz
            0, // 1100 : Get 8 bit sample rate (in kHz) from end of header
            0, // 1101 : Get 16 bit sample rate (in Hz) from end of header
            0, // 1110 : Get 16 bit sample rate (in tens of Hz) from end of header
            0  // 1111 : Invalid
        };

        /// <summary>
        /// Indexed by the 3-bit sample-size code. A 0 means the size comes from STREAMINFO or that
        /// the code is reserved.
        /// </summary>
        internal static int[] StaticSampleSizeInBits = new[] {
            0, // 000 : get from StreamInfo metadata block
            8, // 001 : 8 bits per sample
            12, // 010 : 12 bits per sample
            0, // 011 : reserved
            16, // 100 : 16 bits per sample
            20, // 101 : 20 bits per sample
            24, // 110 : 24 bits per sample
            0  // 111 : reserved
        };

        /// <summary>
        /// The four ASCII bytes "fLaC" that open every FLAC stream, to be compared before any
        /// metadata is parsed.
        /// </summary>
        internal static byte[] StreamMarker = new[] { (byte)'f', (byte)'L', (byte)'a', (byte)'C' };        
    }    
}
