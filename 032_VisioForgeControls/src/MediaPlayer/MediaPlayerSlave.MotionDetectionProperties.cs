using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Controls.UI;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Shared.MFP;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// MediaPlayerSlave.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region MotionDetection

        /// <summary>
        /// Set or get color comparison operator.
        /// </summary>
        /// <value>
        /// <c>true</c> if [motion detection compare green]; otherwise, <c>false</c>.
        /// </value>
        public bool MotionDetection_Compare_Green
        {
            get
            {
                return _motiondetection_compare_green;
            }
            set
            {
                // Like the other motion detection setters, this one stores the value and forwards
                // nothing, unlike the chroma key setters further down.
                _motiondetection_compare_green = value;
            }
        }

        /// <summary>
        /// Set or get greyscale comparison operator.
        /// </summary>
        /// <value>
        /// <c>true</c> if [motion detection compare greyscale]; otherwise, <c>false</c>.
        /// </value>
        public bool MotionDetection_Compare_Greyscale
        {
            get
            {
                return _motiondetection_compare_greyscale;
            }
            set
            {
                _motiondetection_compare_greyscale = value;
            }
        }

        /// <summary>
        /// Set or get R comparison operator.
        /// </summary>
        /// <value>
        /// <c>true</c> if [motion detection compare red]; otherwise, <c>false</c>.
        /// </value>
        public bool MotionDetection_Compare_Red
        {
            get
            {
                return _motiondetection_compare_red;
            }
            set
            {
                _motiondetection_compare_red = value;
            }
        }

        /// <summary>
        /// Set or get drop frames capability.
        /// </summary>
        /// <value>
        /// <c>true</c> if [motion detection drop frames enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool MotionDetection_DropFrames_Enabled
        {
            get
            {
                return _motiondetection_dropframes_enabled;
            }
            set
            {
                _motiondetection_dropframes_enabled = value;
            }
        }

        /// <summary>
        /// Set or get drop frames threshold.
        /// </summary>
        /// <value>
        /// The motion detection drop frames threshold.
        /// </value>
        public int MotionDetection_DropFrames_Threshold
        {
            get
            {
                return _motiondetection_dropframes_threshold;
            }
            set
            {
                // No range check is made; any int, including zero or a negative value, is stored.
                _motiondetection_dropframes_threshold = value;
            }
        }

        /// <summary>
        /// Set or get motion detection enabled state.
        /// </summary>
        /// <value>
        /// <c>true</c> if [motion detection enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool MotionDetection_Enabled
        {
            get
            {
                return GQC3H62MMn;
            }
            set
            {
                // Only the field changes here; no motion detection processing is started or
                // stopped from this setter.
                GQC3H62MMn = value;
            }
        }

        /// <summary>
        /// Set or get frame comparison interval for motion detection.
        /// </summary>
        /// <value>
        /// The motion detection frame interval.
        /// </value>
        public int MotionDetection_FrameInterval
        {
            get
            {
                return _motiondetection_frameinterval;
            }
            set
            {
                // The interval is stored as given; zero and negative values are not rejected here.
                _motiondetection_frameinterval = value;
            }
        }

        /// <summary>
        /// Set or get used highlight color.
        /// </summary>
        /// <value>The motion detection highlight color.</value>
        public VFMotionCHLColor MotionDetection_Highlight_Color
        {
            get
            {
                return _motiondetection_highlight_color;
            }
            set
            {
                _motiondetection_highlight_color = value;
            }
        }

        /// <summary>
        /// Set or get color comparison operator.
        /// </summary>
        /// <value>
        /// <c>true</c> if [motion detection highlight enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool MotionDetection_Highlight_Enabled
        {
            get
            {
                return _motiondetection_highlight_enabled;
            }
            set
            {
                _motiondetection_highlight_enabled = value;
            }
        }

        /// <summary>
        /// Set or get threshold for high intensity motion.
        /// </summary>
        /// <value>
        /// The motion detection highlight threshold.
        /// </value>
        public int MotionDetection_Highlight_Threshold
        {
            get
            {
                return _motiondetection_highlight_threshold;
            }
            set
            {
                _motiondetection_highlight_threshold = value;
            }
        }

        /// <summary>
        /// Set or get matrix height.
        /// </summary>
        /// <value>
        /// The height of the motion detection matrix.
        /// </value>
        public int MotionDetection_Matrix_Height
        {
            get
            {
                // The matrix size is not checked against any limit; any int is stored.
                return _motiondetection_matrix_height;
            }
            set
            {
                _motiondetection_matrix_height = value;
            }
        }

        /// <summary>
        /// Set or get matrix width.
        /// </summary>
        /// <value>
        /// The width of the motion detection matrix.
        /// </value>
        public int MotionDetection_Matrix_Width
        {
            get
            {
                return _motiondetection_matrix_width;
            }
            set
            {
                _motiondetection_matrix_width = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether multi screen is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable multi screen]; otherwise, <c>false</c>.
        /// </value>
        public bool MultiScreen_Enabled
        {
            get
            {
                return _multiscreen_enabled;
            }
            set
            {
                _multiscreen_enabled = value;
            }
        }

        /// <summary>
        /// Set or get motion detection enabled state.
        /// </summary>
        /// <value>
        /// <c>true</c> if [A forge motion detection enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool AForge_Motion_Detection_Enabled
        {
            get
            {
                return _aforge_motion_detection_enabled;
            }
            set
            {
                _aforge_motion_detection_enabled = value;
            }
        }

        /// <summary>
        /// The used algorithm type (use it with caption to choose appropriate algorithm).
        /// </summary>
        /// <value>Type of the A forge motion detection processor</value>
        public AFMotionProcessorType AForge_Motion_Detection_ProcessorType
        {
            get
            {
                return _aforge_motion_detection_processortype;
            }
            set
            {
                _aforge_motion_detection_processortype = value;
            }
        }

        /// <summary>
        /// The used detection algorithm (is some pictures results can differs a lot from each other with large frames per second rate).
        /// </summary>
        /// <value>Type of the A forge motion detection detector</value>
        public AFMotionDetectorType AForge_Motion_Detection_DetectorType
        {
            get
            {
                return _aforge_motion_detection_detectortype;
            }
            set
            {
                _aforge_motion_detection_detectortype = value;
            }
        }

        /// <summary>
        /// A threshold value for amount of changes, which detectors count as a motoin (1-255).
        /// </summary>
        /// <value>
        /// The A forge motion detection difference threshold.
        /// </value>
        public int AForge_Motion_Detection_DifferenceThreshold
        {
            get
            {
                return _aforge_motion_detection_differencethreshold;
            }
            set
            {
                // The 1-255 range stated above is not enforced here; any int is stored as given.
                _aforge_motion_detection_differencethreshold = value;
            }
        }

        /// <summary>
        /// A value indicates if a program has to do additional processing to suppress noise.
        /// </summary>
        /// <value>
        /// <c>true</c> if [A forge motion detection suppress noise]; otherwise, <c>false</c>.
        /// </value>
        public bool AForge_Motion_Detection_SuppressNoise
        {
            get
            {
                return _aforge_motion_detection_suppressnoise;
            }
            set
            {
                _aforge_motion_detection_suppressnoise = value;
            }
        }

        /// <summary>
        /// A value indicates if a program has to keep objects' edges only – remove their inner parts.
        /// </summary>
        /// <value>
        /// <c>true</c> if [A forge motion detection keep objects edges]; otherwise, <c>false</c>.
        /// </value>
        public bool AForge_Motion_Detection_KeepObjectsEdges
        {
            get
            {
                return _aforge_motion_detection_keepobjectsedges;
            }
            set
            {
                _aforge_motion_detection_keepobjectsedges = value;
            }
        }

        /// <summary>
        /// Set or get used highlight color.
        /// </summary>
        /// <value>The A forge motion detection highlight color.</value>
        public Color AForge_Motion_Detection_HighlightColor
        {
            get
            {
                return _aforge_motion_detection_highlightcolor;
            }
            set
            {
                _aforge_motion_detection_highlightcolor = value;
            }
        }

        /// <summary>
        /// A value indicates if a program has to highlight motion regions or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if [A forge motion detection highlight motion regions]; otherwise, <c>false</c>.
        /// </value>
        public bool AForge_Motion_Detection_HighlightMotionRegions
        {
            get
            {
                return _aforge_motion_detection_highlightmotionregions;
            }
            set
            {
                _aforge_motion_detection_highlightmotionregions = value;
            }
        }

        /// <summary>
        /// Minimum object size to track them fine, for tuning.
        /// </summary>
        /// <value>
        /// The height of the A forge motion detection minimum objects.
        /// </value>
        public int AForge_Motion_Detection_MinObjectsHeight
        {
            get
            {
                return _aforge_motion_detection_minobjectsheight;
            }
            set
            {
                // Minimum object sizes are stored without checks; zero and negative values are
                // accepted.
                _aforge_motion_detection_minobjectsheight = value;
            }
        }

        /// <summary>
        /// Minimum object size to track them fine, for tuning.
        /// </summary>
        /// <value>
        /// The width of the A forge motion detection minimum objects.
        /// </value>
        public int AForge_Motion_Detection_MinObjectsWidth
        {
            get
            {
                return _aforge_motion_detection_minobjectswidth;
            }
            set
            {
                _aforge_motion_detection_minobjectswidth = value;
            }
        }

        /// <summary>
        /// The height of the motion grid.
        /// </summary>
        /// <value>
        /// The height of the A forge motion detection grid.
        /// </value>
        public int AForge_Motion_Detection_GridHeight
        {
            get
            {
                return _aforge_motion_detection_gridheight;
            }
            set
            {
                // Grid sizes are stored without checks; zero and negative values are accepted.
                _aforge_motion_detection_gridheight = value;
            }
        }

        /// <summary>
        /// The width of the motion grid.
        /// </summary>
        /// <value>
        /// The width of the A forge motion detection grid.
        /// </value>
        public int AForge_Motion_Detection_GridWidth
        {
            get
            {
                return _aforge_motion_detection_gridwidth;
            }
            set
            {
                _aforge_motion_detection_gridwidth = value;
            }
        }

        /// <summary>
        /// A value indicates if a program has to highlight motion regions or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if [A forge motion detection highlight motion grid]; otherwise, <c>false</c>.
        /// </value>
        public bool AForge_Motion_Detection_HighlightMotionGrid
        {
            get
            {
                return _aforge_motion_detection_highlightmotiongrid;
            }
            set
            {
                _aforge_motion_detection_highlightmotiongrid = value;
            }
        }

        /// <summary>
        /// The amount of motion to start highlight.
        /// </summary>
        /// <value>
        /// The A forge motion detection motion amount to highlight.
        /// </value>
        public float AForge_Motion_Detection_MotionAmountToHighlight
        {
            get
            {
                return _aforge_motion_detection_motionamounttohighlight;
            }
            set
            {
                // Any float is accepted, including negative values and NaN.
                _aforge_motion_detection_motionamounttohighlight = value;
            }
        }
        #endregion

        #region Chroma key

        /// <summary>
        /// Gets or sets the chroma keying contrast high value.
        /// </summary>
        /// <value>
        /// The chroma key contrast high.
        /// </value>
        public int ChromaKey_ContrastHigh
        {
            get
            {
                return _chromakey_contrasthigh;
            }
            set
            {
                _chromakey_contrasthigh = value;

                // The value is always kept in the field. It reaches the keying filter only when a
                // filter object exists; otherwise only the stored value changes.
                if (this._mfpChromaKey != null)
                {
                    this._mfpChromaKey.SetColorMatchContrastHigh(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the chroma keying contrast low value.
        /// </summary>
        /// <value>
        /// The chroma key contrast low.
        /// </value>
        public int ChromaKey_ContrastLow
        {
            get
            {
                return _chromakey_contrastlow;
            }
            set
            {
                _chromakey_contrastlow = value;

                // This follows the same rule as the high contrast value: the value is always
                // stored and forwarded only when a keying filter object exists.
                if (this._mfpChromaKey != null)
                {
                    this._mfpChromaKey.SetColorMatchContrastLow(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets chroma key mode - matching image/color.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [chroma key enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ChromaKey_Enabled
        {
            get
            {
                return _chromakey_enabled;
            }
            set
            {
                // Unlike the other chroma key setters, this one forwards nothing to the keying
                // filter; only the flag changes.
                _chromakey_enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the chroma key color.
        /// </summary>
        /// <value>
        /// The chroma key color.
        /// </value>
        public VFChromaColor ChromaKey_Color
        {
            get
            {
                return _chromakey_color;
            }
            set
            {
                _chromakey_color = value;

                // The colour is stored first and forwarded only when a keying filter object
                // exists.
                if (this._mfpChromaKey != null)
                {
                    this._mfpChromaKey.SetColorMatchColor(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the chroma key filename for pattern.
        /// </summary>
        /// <value>
        /// The chroma key filename.
        /// </value>
        public string ChromaKey_ImageFilename
        {
            get
            {
                return this._chromakey_imagefilename;
            }
            set
            {
                this._chromakey_imagefilename = value;

                // The file name is stored as given, including null, and forwarded only when a
                // keying filter object exists.
                if (this._mfpChromaKey != null)
                {
                    this._mfpChromaKey.SetColorMatchFilename(value);
                }
            }
        }
        #endregion

        #region Barcode reader         
        /// <summary>
        /// Barcode reader states, the player will try to find this tag in video streams and will raise the event with type of barcode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [barcode_ reader_ enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool Barcode_Reader_Enabled
        {
            get
            {
                return this._barcode_reader_enabled;
            }
            set
            {
                // If the reader object exists, it is switched before the flag is stored. The flag
                // is stored in both cases, so the getter returns the requested state even when
                // there is no reader object.
                if (this._barcodeReaderVF != null)
                {
                    this._barcodeReaderVF.Enabled = value;
                }

                this._barcode_reader_enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets barcode reader type to decode.
        /// </summary>
        /// <value>
        /// The type of the barcode reader.
        /// </value>
        public VFBarcodeType Barcode_Reader_Type
        {
            get
            {
                return _barcode_reader_type;
            }
            set
            {
                _barcode_reader_type = value;
            }
        }
        #endregion

        /// <summary>
        /// Specifies, error happen and player cannot playback for definite time.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [error happen]; otherwise, <c>false</c>.
        /// </value>
        public bool ErrorHappen
        {
            get
            {
                return _errorhappen;
            }
            private set
            {
                // With a private setter, only this class can change the error state; callers can
                // only read it.
                _errorhappen = value;
            }
        }

        /// <summary>
        /// Gets or sets the state of the maximal speed playback.
        /// </summary>
        /// <value>
        /// The state of the maximal speed playback.
        /// </value>
        public bool MaximalSpeedPlayback
        {
            get
            {
                return _maximalspeedplayback;
            }
            set
            {
                _maximalspeedplayback = value;
            }
        }

        /// <summary>
        /// Gets or sets the encryption password to load the file.
        /// </summary>
        /// <value>
        /// The encryption password.
        /// </value>
        public string Encryption_Password
        {
            get
            {
                return _encryption_password;
            }
            set
            {
                // The password is stored as given, including null or an empty string.
                _encryption_password = value;
            }
        }

        /// <summary>
        /// Get or set status of playing video in backward direction (for files only). Ensure that you capable codec for video decoding (for example, MPEG-4 encoded or WMV files). MJPEG and H.264 is good as well. I-frames per second rate pretty important.
        /// </summary>
        /// <value><c>true</c> if [reverse playback enabled]; otherwise, <c>false</c>.</value>
        public bool ReversePlayback_Enabled {
            get
            {
                return this.RsRVoUJUxn;
            }
            set
            {
                // The flag is stored before the status check, so the new value is already in place
                // when ReversePlayback_Stop and Resume run.
                this.RsRVoUJUxn = value;

                // Only turning reverse playback off during playback takes effect at once: the
                // reverse run is stopped and normal playback resumes. Turning it on, or turning it
                // off in any other status, only stores the flag.
                if (Status == VFMediaPlayerStatus.Play && !value)
                {
                    // The order is stop first, then resume, so Resume is never called while the
                    // reverse run is still active.
                    ReversePlayback_Stop();
                    Resume();
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of the reverse cache (in Mbytes).
        /// </summary>
        /// <value>The size of the reverse cache.</value>
        public int ReversePlayback_CacheSize
        {
            get
            {
                return _reverseplayback_cachesize;
            }
            set
            {
                // The size is in megabytes, as documented above, and is stored with no check for
                // zero or negative values.
                _reverseplayback_cachesize = value;
            }
        }

        /// <summary>
        /// Clear video effects list.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Video_Effects_Clear()
        {
            // Any exception thrown while clearing is caught here, so this method never throws to
            // its caller.
            try
            {
                Global.MyListClear(_videoEffectList);
            }
            catch (Exception ex)
            {
                // Failures are logged only in debug mode; in any other mode a failed clear leaves
                // no trace.
                if (this.Debug_Mode)
                {
                    ClassLogger.Error("VideoEffects_Clear: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Fills a text overlay effect with default values. The ref parameter lets the method write
        /// into the caller's variable; if VFMFPVideoEffect is a value type, a plain parameter would
        /// change only a copy.
        /// </summary>
        private static void VideoEffects_SetDefaultValues(ref VFMFPVideoEffect e)
        {
            // The effect starts at time zero on stream zero.
            e.StartTime = 0;
            e.Stream = 0;

            // Text is drawn with ClearType grid fitting, and images are scaled with high-quality
            // bicubic interpolation.
            e.TextLogo.Antialiasing = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            e.TextLogo.BGColor = Color.Transparent;
            // The background shape starts switched off, with its type, size and offsets all zero.
            e.TextLogo.BGShape = false;
            e.TextLogo.BGShapeColor = Color.Gray;
            e.TextLogo.BGShapeHeight = 0;
            e.TextLogo.BGShapeType = 0;
            e.TextLogo.BGShapeWidth = 0;
            e.TextLogo.BGShapeX = 0;
            e.TextLogo.BGShapeY = 0;
            e.TextLogo.DrawQuality = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.TextLogo.FlipMode = 0;
            // By default the text is red with no gradient. The gradient colours below are used
            // only once Gradient is set to true.
            e.TextLogo.FontColor = Color.Red;
            e.TextLogo.Gradient = false;
            e.TextLogo.GradientColor1 = Color.Black;
            e.TextLogo.GradientColor2 = Color.Red;
            e.TextLogo.GradientMode = 0;
            // Both borders are one unit wide, white inside and black outside, with the border mode
            // set to zero.
            e.TextLogo.InnerBorderColor = Color.White;
            e.TextLogo.InnerBorderSize = 1;
            e.TextLogo.OuterBorderColor = Color.Black;
            e.TextLogo.OuterBorderSize = 1;
            e.TextLogo.BorderMode = 0;
            e.TextLogo.RectHeight = 0;
            e.TextLogo.RectWidth = 0;
            e.TextLogo.RotationMode = 0;
            e.TextLogo.Text = "Hello!!!";
            // Parsing the literal "255" gives 255, the largest byte value; the current culture
            // does not change the result for plain digits.
            e.TextLogo.Transp = System.Byte.Parse("255", System.Globalization.CultureInfo.CurrentCulture);
            // The text background is transparent, which matches the transparent BGColor set above.
            e.TextLogo.TransparentBg = true;
            e.TextLogo.X = 0;
            e.TextLogo.Y = 0;

            // The generic numeric slots and the ID all start at zero.
            e.ValueD1 = 0;
            e.ValueI1 = 0;
            e.ValueI2 = 0;
            e.ID = 0;
            e.StartTime = 0;
        }
    }
}
