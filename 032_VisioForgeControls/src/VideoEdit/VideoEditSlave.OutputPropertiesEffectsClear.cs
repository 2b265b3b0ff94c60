/*
 * Stores configuration values for the VideoEditSlave partial class as get/set properties over
 * private fields, and manages a list of video effects held in DFo9nx7GU6. Most setters only write
 * their backing field, with no checks. Barcode_Reader_Enabled also passes its value on to
 * frameBarcodeReader when that object exists. Video_Effects_Deinterlace_Blend inserts or updates a
 * deinterlace-blend entry keyed by ID, using SetDefaultVideoEffectSettings to give new entries a
 * known starting state, and Video_Effects_Clear empties the list. Both effect methods swallow
 * exceptions and log the message through Cwrq9A2HZC.Info only when Debug_Mode is true.
 */
namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : System.IDisposable
    {
        /// <summary>
        /// Each MP4 accessor pair reads and writes its field directly, so whatever value is
        /// assigned is kept exactly as given.
        /// </summary>
        public VisioForge.Types.VFMP4AudioEncoder MP4_Audio_Format
        {
            get { return this.mp4AudioFormat; }
            set { this.mp4AudioFormat = value; }
        }

        public bool MP4_LegacyCodecs
        {
            get { return this.mp4LegacyCodecs; }
            set { this.mp4LegacyCodecs = value; }
        }

        /// <summary>
        /// No range check is made: zero or negative buffer sizes are stored unchanged.
        /// </summary>
        public int MP4_Video_VBV_Buffer_Size
        {
            get { return this.mp4VideoVbvBufferSize; }
            set { this.mp4VideoVbvBufferSize = value; }
        }

        /// <summary>
        /// The getter returns the stored flag even when frameBarcodeReader is null.
        /// </summary>
        public bool Barcode_Reader_Enabled
        {
            get { return this.barcodeReaderEnabled; }
            set
            {
                // The field is written before the reader is touched, so the flag is recorded even
                // if no reader exists yet.
                this.barcodeReaderEnabled = value;
                // When frameBarcodeReader is null, only the field changes and nothing else is
                // updated here.
                if (this.frameBarcodeReader != null)
                {
                    this.frameBarcodeReader.Enabled = value;
                }
            }
        }

        public VisioForge.Types.VFBarcodeType Barcode_Reader_Type
        {
            get { return this.barcodeReaderType; }
            set { this.barcodeReaderType = value; }
        }

        /// <summary>
        /// Null or empty strings are stored as given; this setter checks neither format nor length.
        /// </summary>
        public string Encryption_Password
        {
            get { return this.encryptionPasswordSetting; }
            set { this.encryptionPasswordSetting = value; }
        }

        public VisioForge.Types.VFEncryptionFormat Encryption_Format
        {
            get { return this.encryptionFormatSetting; }
            set { this.encryptionFormatSetting = value; }
        }

        public string Encryption_LicenseKey
        {
            get { return this.wfomIeZC0e; }
            set { this.wfomIeZC0e = value; }
        }

        public bool ConsoleUsage
        {
            get { return this.consoleUsageSetting; }
            set { this.consoleUsageSetting = value; }
        }

        /// <summary>
        /// Each Decklink property is a plain pass-through; the setter only writes its field.
        /// </summary>
        public VisioForge.Types.DecklinkCaptureTimecodeSource Decklink_Input_Capture_Timecode_Source
        {
            get { return this.decklinkInputCaptureTimecodeSource; }
            set { this.decklinkInputCaptureTimecodeSource = value; }
        }

        public bool Decklink_Output_Enabled
        {
            get { return this.JDTmEqDq9Y; }
            set { this.JDTmEqDq9Y = value; }
        }

        public bool Decklink_Output_DV_Encoding
        {
            get { return this.decklinkOutputDvEncoding; }
            set { this.decklinkOutputDvEncoding = value; }
        }

        public VisioForge.Types.DecklinkAnalogOutput Decklink_Output_AnalogOutput
        {
            get { return this.decklinkOutputAnalogOutput; }
            set { this.decklinkOutputAnalogOutput = value; }
        }

        public bool Decklink_Output_AnalogOutputIREUSA
        {
            get { return this.decklinkOutputAnalogOutputIREUSA; }
            set { this.decklinkOutputAnalogOutputIREUSA = value; }
        }

        public bool Decklink_Output_AnalogOutputSMPTE
        {
            get { return this.decklinkOutputAnalogOutputSMPTE; }
            set { this.decklinkOutputAnalogOutputSMPTE = value; }
        }

        public VisioForge.Types.DecklinkDualLinkMode Decklink_Output_DualLinkOutputMode
        {
            get { return this.decklinkOutputDualLinkOutputMode; }
            set { this.decklinkOutputDualLinkOutputMode = value; }
        }

        public VisioForge.Types.DecklinkSingleFieldOutputForSynchronousFrames Decklink_Output_SingleFieldOutputForSynchronousFrames
        {
            get { return this.decklinkOutputSingleFieldOutputForSynchronousFrames; }
            set { this.decklinkOutputSingleFieldOutputForSynchronousFrames = value; }
        }

        public VisioForge.Types.DecklinkHDTVPulldownOnOutput Decklink_Output_HDTVPulldownOnOutput
        {
            get { return this.decklinkOutputHDTVPulldownOnOutput; }
            set { this.decklinkOutputHDTVPulldownOnOutput = value; }
        }

        public VisioForge.Types.DecklinkBlackToDeckInCapture Decklink_Output_BlackToDeckInCapture
        {
            get { return this.decklinkOutputBlackToDeckInCapture; }
            set { this.decklinkOutputBlackToDeckInCapture = value; }
        }

        public VisioForge.Types.DecklinkVideoOutputDownConversionMode Decklink_Output_VideoOutputDownConversionMode
        {
            get { return this.decklinkOutputVideoOutputDownConversionMode; }
            set { this.decklinkOutputVideoOutputDownConversionMode = value; }
        }

        public bool Decklink_Output_VideoOutputDownConversionModeAnalogUsed
        {
            get { return this.decklinkOutputVideoOutputDownConversionModeAnalogUsed; }
            set { this.decklinkOutputVideoOutputDownConversionModeAnalogUsed = value; }
        }

        /// <summary>
        /// Each network streaming property stores its value directly, with no checks between
        /// related settings such as the URL and the format.
        /// </summary>
        public bool Network_Streaming_Audio_Enabled
        {
            get { return this.networkStreamingAudioEnabledSetting; }
            set { this.networkStreamingAudioEnabledSetting = value; }
        }

        public bool Network_Streaming_Enabled
        {
            get { return this.r8wmklQpoL; }
            set { this.r8wmklQpoL = value; }
        }

        public VisioForge.Types.VFNetworkStreamingFormat Network_Streaming_Format
        {
            get { return this.skbmrtTM0E; }
            set { this.skbmrtTM0E = value; }
        }

        public int Network_Streaming_WMV_Maximum_Clients
        {
            get { return this.networkStreamingWmvMaximumClients; }
            set { this.networkStreamingWmvMaximumClients = value; }
        }

        /// <summary>
        /// The port is any int; values outside the usual 0 to 65535 range are not rejected here.
        /// </summary>
        public int Network_Streaming_Network_Port
        {
            get { return this.networkStreamingNetworkPort; }
            set { this.networkStreamingNetworkPort = value; }
        }

        public string Network_Streaming_URL
        {
            get { return this.networkStreamingUrlSetting; }
            set { this.networkStreamingUrlSetting = value; }
        }

        public bool Network_Streaming_WMV_UseMain_WMV_Settings
        {
            get { return this.networkStreamingWmvUseMainWmvSettings; }
            set { this.networkStreamingWmvUseMainWmvSettings = value; }
        }

        public string Network_Streaming_WMV_Profile_FileName
        {
            get { return this.networkStreamingWmvProfileFileName; }
            set { this.networkStreamingWmvProfileFileName = value; }
        }

        public bool Virtual_Camera_Output_Enabled
        {
            get { return this.RUemsIat1p; }
            set { this.RUemsIat1p = value; }
        }

        public bool Input_Images_NewEngine
        {
            get { return this.inputImagesNewEngine; }
            set { this.inputImagesNewEngine = value; }
        }

        /// <summary>
        /// Empties the effect list, which removes every effect added by the Video_Effects_*
        /// methods.
        /// </summary>
        public void Video_Effects_Clear()
        {
            try
            {
                // A later Video_Effects_Deinterlace_Blend call with an ID that was used before
                // this point will append a fresh default entry, because the search finds no match.
                this.DFo9nx7GU6.Clear();
            }
            catch (System.Exception exceptionInt)
            {
                // Failures are hidden from the caller; the message is logged only in debug mode,
                // and otherwise it is dropped.
                if (this.Debug_Mode)
                {
                    Cwrq9A2HZC.Info("Video_Effects_Clear: " + exceptionInt.Message);
                }
            }
        }

        /// <summary>
        /// Puts every shared field of a new effect into a known state: disabled, ID 0, zero times
        /// and values, and a text-logo block with fixed colours, no background shape, full opacity
        /// (Transp 255) and high-quality rendering. Callers then overwrite the fields that belong
        /// to their own effect type.
        /// </summary>
        static void SetDefaultVideoEffectSettings(ref VisioForge.MediaFramework.Classes.VFMFPVideoEffect effect)
        {
            effect.ID = 0;
            effect.Enabled = false;
            effect.ValueD1 = 0;
            effect.ValueI1 = 0;
            effect.ValueI2 = 0;
            // The text-logo fields are set even for effects that are not text, so that every entry
            // starts with the same values.
            effect.TextLogo.Text = "Hello!!!";
            effect.TextLogo.InnerBorderSize = 1;
            effect.TextLogo.OuterBorderSize = 1;
            effect.TextLogo.RectWidth = 0;
            effect.TextLogo.RectHeight = 0;
            effect.TextLogo.InnerBorderColor = System.Drawing.Color.White;
            effect.TextLogo.OuterBorderColor = System.Drawing.Color.Black;
            effect.TextLogo.GradientColor1 = System.Drawing.Color.White;
            effect.TextLogo.GradientColor2 = System.Drawing.Color.Black;
            effect.TextLogo.FontColor = System.Drawing.Color.Black;
            effect.TextLogo.BGColor = System.Drawing.Color.Transparent;
            effect.TextLogo.BGShapeColor = System.Drawing.Color.Gray;
            effect.TextLogo.X = 0;
            effect.TextLogo.Y = 0;
            effect.TextLogo.BGShape = false;
            effect.TextLogo.BGShapeType = Types.VFTextShapeType.Square;
            effect.TextLogo.BGShapeX = 0;
            effect.TextLogo.BGShapeY = 0;
            effect.TextLogo.BGShapeWidth = 0;
            effect.TextLogo.BGShapeHeight = 0;
            effect.TextLogo.TransparentBg = true;
            effect.TextLogo.Antialiasing = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            effect.TextLogo.DrawQuality = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            effect.TextLogo.RotationMode = Types.VFTextRotationMode.None;
            effect.TextLogo.FlipMode = Types.VFTextFlipMode.None;
            effect.TextLogo.Transp = 255;
            effect.TextLogo.Gradient = false;
            effect.TextLogo.GradientMode = Types.VFTextGradientMode.GMHorizontal;
            effect.TextLogo.BorderMode = Types.VFTextEffectMode.None;
            // Zero start and stop times are the defaults; Video_Effects_Deinterlace_Blend replaces
            // both with its own arguments.
            effect.StartTime = 0;
            effect.StopTime = 0;
        }

        /// <summary>
        /// Works as an insert-or-update keyed by id. For example, with entries whose IDs are 3 and
        /// 5, a call with id 5 changes the second entry and the count stays 2, while a call with id
        /// 7 appends a new entry and the count becomes 3. No check is made that startTime is less
        /// than or equal to stopTime.
        /// </summary>
        public void Video_Effects_Deinterlace_Blend(int id, int startTime, int stopTime, bool enabled, byte threshold1, byte threshold2, double constants1, double constants2)
        {
            try
            {
                bool found = false;

                // A linear search that stops at the first entry whose ID matches; any later
                // entries with the same ID are not changed.
                for (int index = 0; index < this.DFo9nx7GU6.Count; index++)
                {
                    VisioForge.MediaFramework.Classes.VFMFPVideoEffect existing = this.DFo9nx7GU6[index];
                    if (existing.ID != id)
                    {
                        continue;
                    }

                    // Only the fields listed below are changed on a match. Other fields such as
                    // ValueD1 or TextLogo keep their earlier values and are not reset to defaults.
                    found = true;
                    existing.Enabled = enabled;
                    existing.StartTime = startTime;
                    existing.StopTime = stopTime;
                    // Type is overwritten, so an ID used earlier for a different kind of effect
                    // becomes a deinterlace blend from this point on.
                    existing.Type = Types.VFVideoEffectType.DeinterlaceBlend;
                    existing.DeintBlend.BlendThresh1 = threshold1;
                    existing.DeintBlend.BlendThresh2 = threshold2;
                    existing.DeintBlend.BlendConstants1 = constants1;
                    existing.DeintBlend.BlendConstants2 = constants2;
                    break;
                }

                // Reached only when the loop found no matching ID, including when the list is
                // empty.
                if (!found)
                {
                    VisioForge.MediaFramework.Classes.VFMFPVideoEffect effect = new VisioForge.MediaFramework.Classes.VFMFPVideoEffect();
                    // Defaults are applied first so that the assignments that follow win; if this
                    // order is reversed, the call to SetDefaultVideoEffectSettings resets ID,
                    // Enabled and the times to 0 and false.
                    SetDefaultVideoEffectSettings(ref effect);
                    effect.ID = id;
                    effect.Enabled = enabled;
                    effect.StartTime = startTime;
                    effect.StopTime = stopTime;
                    effect.Type = Types.VFVideoEffectType.DeinterlaceBlend;
                    effect.DeintBlend.BlendThresh1 = threshold1;
                    effect.DeintBlend.BlendThresh2 = threshold2;
                    effect.DeintBlend.BlendConstants1 = constants1;
                    effect.DeintBlend.BlendConstants2 = constants2;
                    // The entry is added only after all its fields are set. If anything above
                    // throws, the catch below runs and the list stays unchanged.
                    this.DFo9nx7GU6.Add(effect);
                }
            }
            catch (System.Exception exceptionInt)
            {
                // As in Video_Effects_Clear, the caller never sees the exception; the message is
                // logged only in debug mode.
                if (this.Debug_Mode)
                {
                    Cwrq9A2HZC.Info("Video_Effects_Deinterlace_Blend: " + exceptionInt.Message);
                }
            }
        }
    }
}
