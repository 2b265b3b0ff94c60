/*
 * Exposes the editor's renderer, output-video, AVI and WMV encoding settings as public properties,
 * each backed by its own private field of the partial class. Nearly every accessor only stores or
 * returns its field, with no validation or side effects. The exceptions are the three zoom
 * setters: they write their field and then call Video_Renderer_Update whenever Status is anything
 * other than Work. Because Status is read at the moment of each zoom assignment, the order
 * matters: a zoom change made while Status is Work is stored but not pushed through that call.
 * Video_Renderer_Zoom_Ratio also quietly discards negative values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Reads and writes videoRendererStretchSetting directly. Assigning it calls nothing else,
        /// unlike the zoom setters below.
        /// </summary>
        public bool Video_Renderer_Stretch
        {
            // NoInlining stops the JIT from folding this accessor into its callers, so each get
            // and set stays a real method call. Every accessor in this file has the same
            // attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRendererStretchSetting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoRendererStretchSetting = value;
            }
        }

        /// <summary>
        /// Any int is stored as given, including negative values and values past a full turn.
        /// Unlike the zoom setters, it does not call Video_Renderer_Update. This field is separate
        /// from the Video_Rotation enum, and setting one leaves the other unchanged.
        /// </summary>
        public int Video_Renderer_RotationAngle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRendererRotationAngle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoRendererRotationAngle = value;
            }
        }

        /// <summary>
        /// Zoom ratio used by the renderer. It is one of only three properties here whose setter
        /// does more than store the value.
        /// </summary>
        public int Video_Renderer_Zoom_Ratio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRendererZoomRatio;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Negative values are dropped without an error. Assigning -5 keeps the previous
                // ratio, while 0 and any positive value are stored.
                if (value >= 0)
                {
                    this.videoRendererZoomRatio = value;
                }

                // This check runs even when the value was rejected, so assigning -5 outside Work
                // still calls Video_Renderer_Update, using the unchanged ratio. While Status
                // equals Work the call is skipped.
                if (this.Status != VFVideoEditStatus.Work)
                {
                    // Runs after the field write above, so the update reads the new ratio. With
                    // ratio 0 set and Status not Work, the update sees 0.
                    this.Video_Renderer_Update();
                }
            }
        }

        /// <summary>
        /// Horizontal zoom offset. No range check is made, so negative shifts and shifts larger
        /// than the frame are stored as given.
        /// </summary>
        public int Video_Renderer_Zoom_ShiftX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRendererZoomShiftX;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The field is written before the Status test, so it always keeps the new value,
                // including during Work. Only the Video_Renderer_Update call depends on Status.
                this.videoRendererZoomShiftX = value;

                if (this.Status != VFVideoEditStatus.Work)
                {
                    this.Video_Renderer_Update();
                }
            }
        }

        /// <summary>
        /// Vertical counterpart of Video_Renderer_Zoom_ShiftX, with the same rules: any int is
        /// accepted, and Video_Renderer_Update is called only outside Work.
        /// </summary>
        public int Video_Renderer_Zoom_ShiftY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRendererZoomShiftY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Written before the status check, just like ShiftX, so a later update outside
                // Work sees this value.
                this.videoRendererZoomShiftY = value;

                if (this.Status != VFVideoEditStatus.Work)
                {
                    this.Video_Renderer_Update();
                }
            }
        }

        /// <summary>
        /// The three zoom setters test this value to decide whether to call Video_Renderer_Update.
        /// </summary>
        public VFVideoEditStatus Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.editStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Plain field assignment. Changing Status does not call Video_Renderer_Update, so
                // zoom values stored while Status was Work are not replayed by this setter.
                this.editStatus = value;
            }
        }

        /// <summary>
        /// Stored flag with no side effect. It is independent of Video_AVI_Interleaving.
        /// </summary>
        public bool Video_AVI_10_Compatibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoAvi10Compatibility;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoAvi10Compatibility = value;
            }
        }

        /// <summary>
        /// Interleaving choice held as a VFAVIInterleaving value. Any value of the enum type is
        /// stored without checks, including a numeric value cast to the enum type.
        /// </summary>
        public VFAVIInterleaving Video_AVI_Interleaving
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoAviInterleaving;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoAviInterleaving = value;
            }
        }

        /// <summary>
        /// Localizable(false) marks the property as not localizable for designer and resource
        /// tooling, so a string set in the designer is not moved into localized resources. The
        /// setter accepts any string, including null or empty.
        /// </summary>
        [Localizable(false)]
        public string Video_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCodecSetting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCodecSetting = value;
            }
        }

        /// <summary>
        /// Output frame rate as a double. Zero, negative and NaN values are stored as they are.
        /// This field is separate from WMV_Custom_Video_FrameRate.
        /// </summary>
        public double Video_FrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoFrameRateSetting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoFrameRateSetting = value;
            }
        }

        /// <summary>
        /// Preview flag. Setting it triggers no renderer call in this code.
        /// </summary>
        public bool Video_Preview_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoPreviewEnabledSetting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoPreviewEnabledSetting = value;
            }
        }

        /// <summary>
        /// Holds the chosen renderer as a VFVideoRendererInternal value. Changing it does not call
        /// Video_Renderer_Update.
        /// </summary>
        public VFVideoRendererInternal Video_Renderer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRendererSetting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoRendererSetting = value;
            }
        }

        /// <summary>
        /// Deinterlace mode as a free-form string. Nothing here checks it against a known list, and
        /// null is accepted.
        /// </summary>
        public string Video_Renderer_Deinterlace_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRendererDeinterlaceMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoRendererDeinterlaceMode = value;
            }
        }

        /// <summary>
        /// Stored independently of Video_Renderer_Deinterlace_Mode. Setting either one leaves the
        /// other field as it was.
        /// </summary>
        public bool Video_Renderer_Deinterlace_UseDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRendererDeinterlaceUseDefault;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoRendererDeinterlaceUseDefault = value;
            }
        }

        /// <summary>
        /// Resize flag. The width and height below keep their values whatever this flag is set to.
        /// </summary>
        public bool Video_Resize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoResize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoResize = value;
            }
        }

        /// <summary>
        /// Target height. Zero and negative values are stored without checks, and nothing here ties
        /// it to Video_Resize_Width.
        /// </summary>
        public int Video_Resize_Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoResizeHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoResizeHeight = value;
            }
        }

        /// <summary>
        /// Target width, stored with the same rules as the height: no range check and no link to
        /// the resize flag.
        /// </summary>
        public int Video_Resize_Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoResizeWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoResizeWidth = value;
            }
        }

        /// <summary>
        /// Crop flag. The four margin fields keep their values whether this is true or false.
        /// </summary>
        public bool Video_Crop_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCropEnabledSetting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCropEnabledSetting = value;
            }
        }

        /// <summary>
        /// Bottom crop margin. No check is made against frame size or the other margins, so a
        /// bottom of 300 plus a top of 300 on a 480-line frame is stored as given.
        /// </summary>
        public int Video_Crop_Bottom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCropBottom;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCropBottom = value;
            }
        }

        /// <summary>
        /// Left margin, with the same unchecked int rules as the other margins.
        /// </summary>
        public int Video_Crop_Left
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCropLeft;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCropLeft = value;
            }
        }

        /// <summary>
        /// Right margin. It is not compared with Video_Crop_Left, so the two can together exceed
        /// the frame width.
        /// </summary>
        public int Video_Crop_Right
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCropRight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCropRight = value;
            }
        }

        /// <summary>
        /// Top margin, stored without validation.
        /// </summary>
        public int Video_Crop_Top
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoCropTop;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoCropTop = value;
            }
        }

        /// <summary>
        /// Rotation held as a VFRotateMode value. It is separate from the int
        /// Video_Renderer_RotationAngle.
        /// </summary>
        public VFRotateMode Video_Rotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoRotationSetting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoRotationSetting = value;
            }
        }

        /// <summary>
        /// Compression flag. It is stored independently of Video_Codec, which keeps its string
        /// value when this is false.
        /// </summary>
        public bool Video_Use_Compression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoUseCompression;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoUseCompression = value;
            }
        }

        /// <summary>
        /// Second compression-related flag. It does not change Video_Use_Compression.
        /// </summary>
        public bool Video_Use_Compression_DecodeUncompressedToRGB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoUseCompressionDecodeUncompressedToRGB;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoUseCompressionDecodeUncompressedToRGB = value;
            }
        }

        /// <summary>
        /// Effects flag, stored only. Assigning it calls nothing.
        /// </summary>
        public bool Video_Effects_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoEffectsEnabledSetting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoEffectsEnabledSetting = value;
            }
        }

        /// <summary>
        /// WMV custom audio codec name as a free string. It is not checked against installed codecs
        /// here.
        /// </summary>
        public string WMV_Custom_Audio_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomAudioCodec;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomAudioCodec = value;
            }
        }

        /// <summary>
        /// Audio format string for the custom WMV profile. Any string, including null, is stored.
        /// </summary>
        public string WMV_Custom_Audio_Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomAudioFormat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomAudioFormat = value;
            }
        }

        /// <summary>
        /// Audio stream mode as a VFWMVStreamMode value. It is independent of
        /// WMV_Custom_Video_Mode, so the two streams can use different modes.
        /// </summary>
        public VFWMVStreamMode WMV_Custom_Audio_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomAudioMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomAudioMode = value;
            }
        }

        /// <summary>
        /// Peak audio bitrate as an int. No lower bound is enforced, so 0 and negative values are
        /// kept.
        /// </summary>
        public int WMV_Custom_Audio_PeakBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomAudioPeakBitrate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomAudioPeakBitrate = value;
            }
        }

        /// <summary>
        /// Being a byte, it is limited to 0–255. Casting a larger integer in an unchecked context
        /// keeps only the low 8 bits, so (byte)300 stores 44.
        /// </summary>
        public byte WMV_Custom_Audio_PeakBufferSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomAudioPeakBufferSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomAudioPeakBufferSize = value;
            }
        }

        /// <summary>
        /// Audio quality limited by its byte type to 0–255. No narrower range is enforced here.
        /// </summary>
        public byte WMV_Custom_Audio_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomAudioQuality;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomAudioQuality = value;
            }
        }

        /// <summary>
        /// Language identifier string for the audio stream. Its format is not checked.
        /// </summary>
        public string WMV_Custom_Audio_LanguageID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomAudioLanguageID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomAudioLanguageID = value;
            }
        }

        /// <summary>
        /// Audio stream flag. The other WMV_Custom_Audio_* values are kept whether it is true or
        /// false.
        /// </summary>
        public bool WMV_Custom_Audio_StreamPresent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomAudioStreamPresent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomAudioStreamPresent = value;
            }
        }

        /// <summary>
        /// Profile description text, stored as given.
        /// </summary>
        public string WMV_Custom_Profile_Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomProfileDescription;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomProfileDescription = value;
            }
        }

        /// <summary>
        /// Profile language string. It is a separate field from WMV_Custom_Audio_LanguageID.
        /// </summary>
        public string WMV_Custom_Profile_Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomProfileLanguage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomProfileLanguage = value;
            }
        }

        /// <summary>
        /// Profile name, stored as given. Null and duplicate names are not rejected here.
        /// </summary>
        public string WMV_Custom_Profile_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomProfileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomProfileName = value;
            }
        }

        /// <summary>
        /// Video bitrate for the custom WMV profile as an int, with no range check.
        /// </summary>
        public int WMV_Custom_Video_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoBitrate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoBitrate = value;
            }
        }

        /// <summary>
        /// Video buffer size. It keeps its value even when WMV_Custom_Video_Buffer_UseDefault is
        /// true.
        /// </summary>
        public int WMV_Custom_Video_Buffer_Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoBufferSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoBufferSize = value;
            }
        }

        /// <summary>
        /// Default-buffer flag, stored on its own. Setting it does not reset
        /// WMV_Custom_Video_Buffer_Size.
        /// </summary>
        public bool WMV_Custom_Video_Buffer_UseDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoBufferUseDefault;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoBufferUseDefault = value;
            }
        }

        /// <summary>
        /// Video codec name for the custom WMV profile. It is separate from Video_Codec.
        /// </summary>
        public string WMV_Custom_Video_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoCodec;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoCodec = value;
            }
        }

        /// <summary>
        /// WMV frame rate as a double. It is kept apart from Video_FrameRate, and any double value
        /// is accepted.
        /// </summary>
        public double WMV_Custom_Video_FrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoFrameRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoFrameRate = value;
            }
        }

        /// <summary>
        /// WMV output height. It is separate from Video_Resize_Height, and zero or negative values
        /// are not rejected.
        /// </summary>
        public int WMV_Custom_Video_Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoHeight = value;
            }
        }

        /// <summary>
        /// Key frame interval limited by its byte type to 0–255. Zero is stored like any other
        /// value.
        /// </summary>
        public byte WMV_Custom_Video_KeyFrameInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoKeyFrameInterval;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoKeyFrameInterval = value;
            }
        }

        /// <summary>
        /// Video stream mode as a VFWMVStreamMode value, independent of the audio mode.
        /// </summary>
        public VFWMVStreamMode WMV_Custom_Video_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoMode = value;
            }
        }

        /// <summary>
        /// Peak video bitrate as an int. It is not compared with WMV_Custom_Video_Bitrate, so a
        /// peak lower than the average is stored as given.
        /// </summary>
        public int WMV_Custom_Video_PeakBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoPeakBitRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoPeakBitRate = value;
            }
        }

        /// <summary>
        /// Peak buffer length held as a byte, so at most 255 in whatever unit its users apply.
        /// </summary>
        public byte WMV_Custom_Video_PeakBufferSizeSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoPeakBufferSizeSeconds;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoPeakBufferSizeSeconds = value;
            }
        }

        /// <summary>
        /// Video quality limited to 0–255 by the byte type.
        /// </summary>
        public byte WMV_Custom_Video_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoQuality;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoQuality = value;
            }
        }

        /// <summary>
        /// Flag stored independently of WMV_Custom_Video_Width and WMV_Custom_Video_Height. Setting
        /// it true leaves those two fields unchanged.
        /// </summary>
        public bool WMV_Custom_Video_SizeSameAsInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoSizeSameAsInput;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoSizeSameAsInput = value;
            }
        }

        /// <summary>
        /// Smoothness as a byte, range 0–255, with no narrower check.
        /// </summary>
        public byte WMV_Custom_Video_Smoothness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoSmoothness;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoSmoothness = value;
            }
        }

        /// <summary>
        /// Video stream flag. The other WMV_Custom_Video_* settings keep their values when it is
        /// false.
        /// </summary>
        public bool WMV_Custom_Video_StreamPresent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoStreamPresent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoStreamPresent = value;
            }
        }

        /// <summary>
        /// TV system choice held as a VFWMVTVSystem value. Any value of the enum type is stored.
        /// </summary>
        public VFWMVTVSystem WMV_Custom_Video_TVSystem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoTVSystem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoTVSystem = value;
            }
        }

        /// <summary>
        /// WMV output width. It is kept apart from Video_Resize_Width, and zero or negative values
        /// are accepted.
        /// </summary>
        public int WMV_Custom_Video_Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvCustomVideoWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvCustomVideoWidth = value;
            }
        }

        /// <summary>
        /// Path of an external WMV profile file. This setter checks neither that the path is well
        /// formed nor that the file exists, and null is stored as given.
        /// </summary>
        public string WMV_External_Profile_File_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.wmvExternalProfileFileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.wmvExternalProfileFileName = value;
            }
        }
    }
}
