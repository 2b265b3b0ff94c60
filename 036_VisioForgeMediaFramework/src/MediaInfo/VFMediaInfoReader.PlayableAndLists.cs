namespace VisioForge.MediaFramework.MediaInfo
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using VisioForge.Shared.SerilogAdds;
    using VisioForge.Types;

    /// <summary>
    /// Object for retrieving information about media file.
    /// </summary>
    public partial class VFMediaInfoReader : SimpleLogger
    {
        /// <summary>
        /// Fix bitrates.
        /// </summary>
        protected void FixBitrates()
        {
            try
            {
                // With no entries there is no first stream to fill in, so the method leaves
                // without touching the file.
                if (this.videoStreamList.Count <= 0)
                {
                    return;
                }

                // Only a missing or non-positive bitrate is replaced. A value that is already set
                // is kept.
                if (this.videoStreamList[0].Bitrate <= 0)
                {
                    // calculate audio+video bitrate from file size
                    FileInfo fi = new FileInfo(this.Filename);
                    long size_bytes = fi.Length;

                    // File size divided by duration in seconds. For example, 10,000,000 bytes over
                    // 20,000 ms gives 500,000. The size covers every stream in the file, so the
                    // result is a combined figure stored on entry 0.
                    this.videoStreamList[0].Bitrate = size_bytes / (this.videoStreamList[0].DurationMSec / 1000.0);
                }
            }
            catch (Exception ex)
            {
                // Any exception here, such as a missing file, is only logged, so the caller never
                // sees it.
                this.LogDebug(ex);
            }
        }

        /// <summary>
        /// Validate file.
        /// </summary>
        /// <param name="filename">Images filename.</param>
        /// <param name="errorCode">Error code.</param>
        /// <param name="errorText">Error text.</param>
        /// <returns><b>True</b> if file is valid, <b>false</b> in other cases.</returns>
        public static bool IsFilePlayable(string filename, out VFFilePlaybackError errorCode, out string errorText)
        {
            // check some special formats, which can't be handled by DirectShow
            errorCode = VFFilePlaybackError.fpeNoErrors;

            errorText = null;

            string ext;

            // This returns null only when the filename is null. A name without an extension gives
            // an empty string, which goes to the default branch.
            string extension = Path.GetExtension(filename);
            if (extension == null)
            {
                ext = null;
            }
            else
            {
                ext = extension.Replace(".", "").ToLowerInvariant();
            }

            // The extension is lower-cased first, so "JPG" or "PNG" also takes the image branch.
            switch (ext)
            {
                case "jpg":
                case "jpeg":
                case "bmp":
                case "gif":
                case "png":
                case "tga":
                    FileInfo fi = new FileInfo(filename);
                    // A missing image file returns false with FileNotFound. An empty one returns
                    // false, but errorCode stays fpeNoErrors and errorText stays null.
                    if (!fi.Exists)
                    {
                        errorCode = VFFilePlaybackError.FileNotFound;
                    }
                    else if (fi.Length > 0)
                    {
                        return true;
                    }

                    break;
                default:
                    // All other extensions, including none, rely on DirectShow to decide and to
                    // set errorCode.
                    return VisioForge.Shared.MFP.MFP.DSIsFilePlayable(filename, out errorCode);

            }

            return false;
        }

        private static string GetAspectFromResolution(int width, int height, out float w, out float h)
        {
            w = 0;
            h = 0;

            try
            {

                // A zero height makes the ratio infinite or NaN. No pair then matches, and the
                // result is empty.
                double ratio = (double)width / height;

                // The search runs with i as the outer loop, so the match with the smallest width
                // term wins. For example, 1920x1080 (ratio 1.7778) gives "16:9" with w=16 and h=9.
                for (int i = 1; i <= 100; i++)
                {
                    for (int j = 1; j <= 100; j++)
                    {
                        double val = ((double)i / j) / ratio;

                        // The tolerance is ±0.02% of the exact ratio. Resolutions whose ratio is
                        // not near any fraction up to 100:100 return an empty string.
                        if ((val * 100 >= 99.98) && (val * 100 <= 100.02))
                        {
                            w = i;
                            h = j;
                            return i + ":" + j;
                        }
                    }
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns list of audio codecs.
        /// </summary>
        /// <returns>List of audio codecs.</returns>
        public List<string> List_AudioCodecs()
        {
            return this.AudioCodecNames;
        }

        /// <summary>
        /// Returns list DirectShow filters.
        /// </summary>
        /// <returns>List of DirectShow filters.</returns>
        public List<string> List_DirectShowFilters()
        {
            return this.DirectShowFilterNames;
        }

        /// <summary>
        /// Returns list of video codecs.
        /// </summary>
        /// <returns>List of video codecs.</returns>
        public List<string> List_VideoCodecs()
        {
            return this.VideoCodecNames;
        }

        /// <summary>
        /// Returns list of TV tuners.
        /// </summary>
        /// <returns>List of TV tuners.</returns>
        public List<string> List_TVTuners()
        {
            return this.TVTunerNames;
        }

        /// <summary>
        /// Gets the list video capture devices.
        /// </summary>
        /// <returns>List of video capture devices.</returns>
        public List<string> List_VideoCaptureDevices()
        {
            return this.VideoCaptureDeviceNames;
        }

        /// <summary>
        /// Gets the list audio capture devices.
        /// </summary>
        /// <returns>List of audio capture devices.</returns>
        public List<string> List_AudioCaptureDevices()
        {
            return this.AudioCaptureDeviceNames;
        }

        /// <summary>
        /// Gets the list audio output devices.
        /// </summary>
        /// <returns>List of audio output devices.</returns>
        public List<string> List_AudioOutputDevices()
        {
            return this.AudioOutputDeviceNames;
        }
    }
}
