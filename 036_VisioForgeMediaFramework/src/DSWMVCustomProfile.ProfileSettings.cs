namespace VisioForge.MediaFramework
{
    using System.IO;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// The editor's custom WMV profile: its settings, and the profile text built from them (as the WMV writer builds
    /// its custom profile), which the writer takes as its profile.
    /// </summary>
    public partial class DSWMVCustomProfile
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Language { get; set; }

        public string Audio_Codec { get; set; }

        public string Audio_Format { get; set; }

        public int Audio_PeakBitrate { get; set; }

        public int Audio_Quality { get; set; }

        public string Audio_rfc1766langid { get; set; }

        public string Video_Codec { get; set; }

        public int Video_Bitrate { get; set; }

        public int Video_Height { get; set; }

        public bool Video_SizeSameAsInput { get; set; }

        public int Video_Buffer_Size { get; set; }

        /// <summary>The profile text (PRX) of the last BuildProfile; null before.</summary>
        public string Profile { get; private set; }

        public void BuildProfile()
        {
            var writer = new DSWMVEncoder
            {
                Custom_Profile_Name = this.Name,
                Custom_Profile_Description = this.Description,
                Custom_Profile_Language = this.Language,
                Custom_Audio_Codec = this.Audio_Codec,
                Custom_Audio_Format = this.Audio_Format,
                Custom_Audio_PeakBitrate = this.Audio_PeakBitrate,
                Custom_Audio_Quality = (byte)this.Audio_Quality,
                Custom_Audio_rfc1766langid = this.Audio_rfc1766langid,
                Custom_Video_Codec = this.Video_Codec,
                Custom_Video_Bitrate = this.Video_Bitrate,
                Custom_Video_Height = this.Video_Height,
                Custom_Video_SizeSameAsInput = this.Video_SizeSameAsInput,
                Custom_Video_Buffer_UseDefault = this.Video_Buffer_Size <= 0,
                Custom_Video_Buffer_Size = this.Video_Buffer_Size,
            };

            this.Profile = writer.BuildCustomProfile();
        }

        public void SaveProfileToFile(string filename)
        {
            if (this.Profile == null)
            {
                this.BuildProfile();
            }

            File.WriteAllText(filename, this.Profile);
        }
    }
}
