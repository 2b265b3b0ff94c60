namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;

    using VisioForge.Types;

    /// <summary>
    /// What the FFMPEG converter is asked to do, written from the FFMPEG edit slave's uses: the source files and
    /// their stream mapping, the filter chains, the output profile and file.
    /// </summary>
    public struct FFConverterParams
    {
        public string DestFile;

        public FFSourceFiles SourceFiles;

        public int SourceFilesCount;

        /// <summary>Streams to take, "file:stream" pairs separated by commas.</summary>
        public string StreamMapping;

        public string VideoFilters;

        public string AudioFilters;

        public string ComplexFilters;

        public FFConverterProfile Profile;
    }

    /// <summary>
    /// The source files of a conversion, in order.
    /// </summary>
    public struct FFSourceFiles
    {
        private List<string> files;

        public IReadOnlyList<string> Files => this.files ?? (IReadOnlyList<string>)new string[0];

        public void Add(string file)
        {
            (this.files = this.files ?? new List<string>()).Add(file);
        }
    }

    /// <summary>
    /// The output format and encoder settings of a conversion: a stock profile, or custom values (bitrates in kbit/s;
    /// CopyVideo/CopyAudio 1: copy that stream without re-encoding).
    /// </summary>
    public class FFConverterProfile
    {
        public FFConverterProfile(VFFFMPEGSDKProfile profile)
        {
            this.Profile = profile;
        }

        public VFFFMPEGSDKProfile Profile { get; }

        public VFFFMPEGSDKMuxFormat Format { get; set; }

        public double AudioBitrate { get; set; }

        public VFFFMPEGSDKAudioChannels AudioChannels { get; set; }

        public VFFFMPEGSDKAudioEncoder AudioEncoder { get; set; }

        public int AudioSampleRate { get; set; }

        public int Pass { get; set; }

        public VFFFMPEGSDKAspectRatio VideoAspectRatio { get; set; }

        public int VideoBitrate { get; set; }

        public int VideoBitrateMax { get; set; }

        public int VideoBitrateMin { get; set; }

        public int VideoBufferSize { get; set; }

        public VFFFMPEGSDKVideoEncoder VideoEncoder { get; set; }

        public VFFFMPEGSDKFrameRate VideoFrameRate { get; set; }

        public int VideoWidth { get; set; }

        public int VideoHeight { get; set; }

        public int CopyVideo { get; set; }

        public int CopyAudio { get; set; }
    }
}
