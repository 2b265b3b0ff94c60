/*
 * Holds the settings and filter objects for an MP4 encoder built on DirectShow wrapper types.
 * Callers configure it through plain get/set properties: audio and video switches, eight
 * per-stream audio flags, H.264, NVENC, AAC and LAME settings, encryption, network streaming, MP4
 * mode and flags. None of the setters validate or copy anything; each stores the value exactly as
 * given, so null references and out-of-range enum values are kept. The constructor names the
 * filter, turns on the first audio stream, records whether the encoder is live, and creates the
 * file writer, the muxer, 24 generic filter wrappers and eight LAME encoder wrappers, all sharing
 * the caller's logger.
 */
using System;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.MediaFramework.Classes
{
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// The constructor does not set this, so a new encoder starts with audio off (the bool
        /// default) until a caller sets AudioEnabled.
        /// </summary>
        private bool audioEnabled;

        /// <summary>
        /// The constructor does not set this either, so video is also off until VideoEnabled is
        /// set.
        /// </summary>
        private bool videoEnabled;

        /// <summary>
        /// Stays null until Filename is assigned, and the path is stored without any check.
        /// </summary>
        private string filename;

        /// <summary>
        /// Only code inside this class can change this flag, through the private setter of
        /// IntfAvailable, so outside callers can read it but not set it.
        /// </summary>
        private bool intfAvailable;

        /// <summary>
        /// There are eight separate stream flags. The constructor turns on only the first one, so a
        /// new encoder has stream 1 enabled and streams 2 to 8 disabled.
        /// </summary>
        private bool audioStreamEnabled1;

        private bool audioStreamEnabled2;

        private bool audioStreamEnabled3;

        private bool audioStreamEnabled4;

        private bool audioStreamEnabled5;

        private bool audioStreamEnabled6;

        private bool audioStreamEnabled7;

        private bool audioStreamEnabled8;

        /// <summary>
        /// The settings objects (H.264, resize, crop, AAC, LAME, NVENC) are reference types that
        /// nothing here creates, so each stays null until the matching property is assigned.
        /// </summary>
        private VFMP4OutputH264Settings h264;

        private VideoResizeSettings videoResize;

        private VideoCropSettings videoCrop;

        private VFM4AOutput aac;

        private bool audioUseLame;

        /// <summary>
        /// Typed as object, so any value can be stored. Nothing here checks it against
        /// encryptionKeyType.
        /// </summary>
        private object encryptionKey;

        private VFEncryptionKeyType encryptionKeyType;

        private string encryptionLicenseKey;

        private bool encryptionEnabled;

        /// <summary>
        /// Enum fields start at the enum's zero value until their property is set.
        /// </summary>
        private VFEncryptionMode encryptionMode;

        private VFMP3Output lame;

        private VFMP4OutputNVENCSettings nvenc;

        /// <summary>
        /// The streaming URL and format are stored independently of this switch, so they can hold
        /// values while streaming is off.
        /// </summary>
        private bool networkStreamingEnabled;

        private string networkStreamingUrl;

        private VFNetworkStreamingFormat networkStreamingFormat;

        /// <summary>
        /// Starts at the zero value of VFMP4Mode until MP4Mode is set.
        /// </summary>
        private VFMP4Mode mp4Mode;

        private bool useBridge;

        /// <summary>
        /// A raw integer stored without interpretation here. It is 0 unless MP4V10Flags is
        /// assigned.
        /// </summary>
        private int mp4V10Flags;

        /// <summary>
        /// The constructor sets this to 0, which is also the default for an int.
        /// </summary>
        private int counter;

        /// <summary>
        /// Created in the constructor with the same logger as the other wrappers, so it is never
        /// null after construction.
        /// </summary>
        private DSFileWriter fileWriter;

        /// <summary>
        /// filter1 to filter24 are all created in the constructor as generic DSBaseFilter wrappers.
        /// Their roles are not fixed by anything in this file.
        /// </summary>
        private DSBaseFilter filter1;

        private DSBaseFilter filter2;

        private DSBaseFilter filter3;

        private DSBaseFilter filter4;

        private DSBaseFilter filter5;

        private DSBaseFilter filter6;

        private DSBaseFilter filter7;

        private DSBaseFilter filter8;

        private DSBaseFilter filter9;

        private DSBaseFilter filter10;

        private DSBaseFilter filter11;

        private DSBaseFilter filter12;

        private DSBaseFilter filter13;

        private DSBaseFilter filter14;

        private DSBaseFilter filter15;

        private DSBaseFilter filter16;

        /// <summary>
        /// The constructor does not create the two resize wrappers, so they stay null after
        /// construction unless they are assigned later.
        /// </summary>
        private DSResize resizeFilter1;

        private DSResize resizeFilter2;

        private DSBaseFilter filter17;

        private DSBaseFilter filter18;

        private DSBaseFilter filter19;

        private DSBaseFilter filter20;

        private DSBaseFilter filter21;

        private DSBaseFilter filter22;

        private DSBaseFilter filter23;

        private DSBaseFilter filter24;

        /// <summary>
        /// Unlike the other filters this is a public field, so code outside the class can read it
        /// or replace the muxer reference directly. It is created in the constructor.
        /// </summary>
        public DSBaseFilter dsMuxer;

        /// <summary>
        /// There are eight LAME wrappers, matching the eight stream flags in number, and all are
        /// created in the constructor.
        /// </summary>
        private DSLameEncoder lameEncoder1;

        private DSLameEncoder lameEncoder2;

        private DSLameEncoder lameEncoder3;

        private DSLameEncoder lameEncoder4;

        private DSLameEncoder lameEncoder5;

        private DSLameEncoder lameEncoder6;

        private DSLameEncoder lameEncoder7;

        private DSLameEncoder lameEncoder8;

        /// <summary>
        /// The constructor does not create filter25 to filter28, unlike filter1 to filter24, so
        /// they are null after construction.
        /// </summary>
        private DSBaseFilter filter25;

        private DSBaseFilter filter26;

        private DSBaseFilter filter27;

        private DSBaseFilter filter28;

        /// <summary>
        /// The graph, builder and media-control COM interfaces are not created in the constructor
        /// and stay null until assigned.
        /// </summary>
        private IFilterGraph2 filterGraph;

        private ICaptureGraphBuilder2 captureGraphBuilder;

        private IMediaControl mediaControl;

        /// <summary>
        /// Readonly, so the live/offline choice passed to the constructor cannot change for the
        /// life of the instance.
        /// </summary>
        private readonly bool live;

        /// <summary>
        /// Starts false because the constructor does not set it.
        /// </summary>
        private bool graphFlag;

        /// <summary>
        /// Static, so a single slot is shared by every DSMP4Encoder. The constructor does not
        /// assign it.
        /// </summary>
        internal static DSMP4Encoder currentInstance;

        public bool AudioEnabled
        {
            get
            {
                return this.audioEnabled;
            }
            set
            {
                this.audioEnabled = value;
            }
        }

        public bool VideoEnabled
        {
            get
            {
                return this.videoEnabled;
            }
            set
            {
                this.videoEnabled = value;
            }
        }

        public string Filename
        {
            get
            {
                return this.filename;
            }
            set
            {
                this.filename = value;
            }
        }

        /// <summary>
        /// The getter is public and the setter private, which keeps intfAvailable under the class's
        /// own control.
        /// </summary>
        public bool IntfAvailable
        {
            get
            {
                return this.intfAvailable;
            }
            private set
            {
                this.intfAvailable = value;
            }
        }

        /// <summary>
        /// Each AudioStreamEnabledN property reads and writes only its own field. Enabling one
        /// stream does not affect the others.
        /// </summary>
        public bool AudioStreamEnabled1
        {
            get
            {
                return this.audioStreamEnabled1;
            }
            set
            {
                this.audioStreamEnabled1 = value;
            }
        }

        public bool AudioStreamEnabled2
        {
            get
            {
                return this.audioStreamEnabled2;
            }
            set
            {
                this.audioStreamEnabled2 = value;
            }
        }

        public bool AudioStreamEnabled3
        {
            get
            {
                return this.audioStreamEnabled3;
            }
            set
            {
                this.audioStreamEnabled3 = value;
            }
        }

        public bool AudioStreamEnabled4
        {
            get
            {
                return this.audioStreamEnabled4;
            }
            set
            {
                this.audioStreamEnabled4 = value;
            }
        }

        public bool AudioStreamEnabled5
        {
            get
            {
                return this.audioStreamEnabled5;
            }
            set
            {
                this.audioStreamEnabled5 = value;
            }
        }

        public bool AudioStreamEnabled6
        {
            get
            {
                return this.audioStreamEnabled6;
            }
            set
            {
                this.audioStreamEnabled6 = value;
            }
        }

        public bool AudioStreamEnabled7
        {
            get
            {
                return this.audioStreamEnabled7;
            }
            set
            {
                this.audioStreamEnabled7 = value;
            }
        }

        public bool AudioStreamEnabled8
        {
            get
            {
                return this.audioStreamEnabled8;
            }
            set
            {
                this.audioStreamEnabled8 = value;
            }
        }

        public VFMP4OutputH264Settings H264
        {
            get
            {
                return this.h264;
            }
            set
            {
                this.h264 = value;
            }
        }

        public VideoResizeSettings Video_Resize
        {
            get
            {
                return this.videoResize;
            }
            set
            {
                this.videoResize = value;
            }
        }

        public VideoCropSettings Video_Crop
        {
            get
            {
                return this.videoCrop;
            }
            set
            {
                this.videoCrop = value;
            }
        }

        public VFM4AOutput AAC
        {
            get
            {
                return this.aac;
            }
            set
            {
                this.aac = value;
            }
        }

        public bool Audio_Use_LAME
        {
            get
            {
                return this.audioUseLame;
            }
            set
            {
                this.audioUseLame = value;
            }
        }

        /// <summary>
        /// Returns exactly the object last stored, with no conversion based on Encryption_KeyType.
        /// </summary>
        public object Encryption_Key
        {
            get
            {
                return this.encryptionKey;
            }
            set
            {
                this.encryptionKey = value;
            }
        }

        public VFEncryptionKeyType Encryption_KeyType
        {
            get
            {
                return this.encryptionKeyType;
            }
            set
            {
                this.encryptionKeyType = value;
            }
        }

        public string Encryption_LicenseKey
        {
            get
            {
                return this.encryptionLicenseKey;
            }
            set
            {
                this.encryptionLicenseKey = value;
            }
        }

        public bool Encryption_Enabled
        {
            get
            {
                return this.encryptionEnabled;
            }
            set
            {
                this.encryptionEnabled = value;
            }
        }

        public VFEncryptionMode Encryption_Mode
        {
            get
            {
                return this.encryptionMode;
            }
            set
            {
                this.encryptionMode = value;
            }
        }

        public VFMP3Output LAME
        {
            get
            {
                return this.lame;
            }
            set
            {
                this.lame = value;
            }
        }

        public VFMP4OutputNVENCSettings NVENC
        {
            get
            {
                return this.nvenc;
            }
            set
            {
                this.nvenc = value;
            }
        }

        public bool NetworkStreaming_Enabled
        {
            get
            {
                return this.networkStreamingEnabled;
            }
            set
            {
                this.networkStreamingEnabled = value;
            }
        }

        public string NetworkStreaming_URL
        {
            get
            {
                return this.networkStreamingUrl;
            }
            set
            {
                this.networkStreamingUrl = value;
            }
        }

        public VFNetworkStreamingFormat NetworkStreaming_Format
        {
            get
            {
                return this.networkStreamingFormat;
            }
            set
            {
                this.networkStreamingFormat = value;
            }
        }

        public VFMP4Mode MP4Mode
        {
            get
            {
                return this.mp4Mode;
            }
            set
            {
                this.mp4Mode = value;
            }
        }

        public bool UseBridge
        {
            get
            {
                return this.useBridge;
            }
            set
            {
                this.useBridge = value;
            }
        }

        /// <summary>
        /// A plain pass-through. Any int, including negative values, is accepted.
        /// </summary>
        public int MP4V10Flags
        {
            get
            {
                return this.mp4V10Flags;
            }
            set
            {
                this.mp4V10Flags = value;
            }
        }

        /// <summary>
        /// Receives live and logger. The logger is passed to the base class and to every wrapper
        /// created below, so all of them log to the same sink.
        /// </summary>
        public DSMP4Encoder(bool live, ILogger logger) : base(logger)
        {
            // Sets the display name through the base class's Name property.
            base.Name = "MP4 Encoder";
            // Goes through the property, which simply writes audioStreamEnabled1, so a new encoder
            // has exactly one audio stream enabled.
            this.AudioStreamEnabled1 = true;
            this.counter = 0;
            // This is the only place the readonly live field can be assigned.
            this.live = live;
            // The file writer, the muxer, the 24 generic filters and the eight LAME encoders are
            // each created once here. Later code can use them without a null check, but the resize
            // wrappers, filter25 to filter28 and the graph interfaces get no such guarantee.
            this.fileWriter = new DSFileWriter(logger);
            this.filter1 = new DSBaseFilter(logger);
            this.filter2 = new DSBaseFilter(logger);
            this.filter3 = new DSBaseFilter(logger);
            this.filter4 = new DSBaseFilter(logger);
            this.filter5 = new DSBaseFilter(logger);
            this.filter6 = new DSBaseFilter(logger);
            this.filter7 = new DSBaseFilter(logger);
            this.filter8 = new DSBaseFilter(logger);
            this.filter9 = new DSBaseFilter(logger);
            this.filter10 = new DSBaseFilter(logger);
            this.filter11 = new DSBaseFilter(logger);
            this.filter12 = new DSBaseFilter(logger);
            this.filter13 = new DSBaseFilter(logger);
            this.filter14 = new DSBaseFilter(logger);
            this.filter15 = new DSBaseFilter(logger);
            this.filter16 = new DSBaseFilter(logger);
            // The muxer is created as a plain DSBaseFilter, the same type as the numbered filters.
            // Its public field is the only thing that sets it apart.
            this.dsMuxer = new DSBaseFilter(logger);
            this.filter17 = new DSBaseFilter(logger);
            this.filter18 = new DSBaseFilter(logger);
            this.filter19 = new DSBaseFilter(logger);
            this.filter20 = new DSBaseFilter(logger);
            this.filter21 = new DSBaseFilter(logger);
            this.filter22 = new DSBaseFilter(logger);
            this.filter23 = new DSBaseFilter(logger);
            this.filter24 = new DSBaseFilter(logger);
            // The eight LAME wrappers are created whether or not Audio_Use_LAME is set or any
            // stream beyond the first is enabled.
            this.lameEncoder1 = new DSLameEncoder(logger);
            this.lameEncoder2 = new DSLameEncoder(logger);
            this.lameEncoder3 = new DSLameEncoder(logger);
            this.lameEncoder4 = new DSLameEncoder(logger);
            this.lameEncoder5 = new DSLameEncoder(logger);
            this.lameEncoder6 = new DSLameEncoder(logger);
            this.lameEncoder7 = new DSLameEncoder(logger);
            this.lameEncoder8 = new DSLameEncoder(logger);
        }
    }
}
