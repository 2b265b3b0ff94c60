/*
 * Sequential-layout AAC encoder configuration and info structs whose field order defines the
 * memory layout, so reordering fields changes what each offset holds.
 */
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.Interfaces
{
    [StructLayout(LayoutKind.Sequential)]
    public struct AACConfig 
    {
        public int version;
        
        public int object_type;

        public int output_type;

        public int bitrate;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct AACInfo
    {
        public int samplerate;

        public int channels;

        public int frame_size;

        /// <summary>
        /// A long after three ints, so default alignment inserts four bytes of padding before it.
        /// </summary>
        public long frames_done;
    };
}
