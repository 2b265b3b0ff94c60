using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using VisioForge.Types;
namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// MethodImplOptions.NoInlining, used on every member here, stops the JIT from inlining it,
        /// so each one shows as its own frame in stack traces. Start, Stop, Pause and Resume all
        /// act on the same encryptor object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FastEncrypt_Start(
          List<string> sourceFiles,
          string outputFile,
          string password,
          bool consoleUsage,
          string debugDir)
        {
            // Each handler is removed before it is added, so calling Start again leaves one
            // subscription per event rather than one per earlier call. Removing a handler that is
            // not attached does nothing. Both handlers are attached before Start runs, so events
            // raised while Start is still executing already reach this class.
            this.ATAqlRUF7W.OnComplete -= this.FastEncrypt_OnComplete;
            this.ATAqlRUF7W.OnComplete += this.FastEncrypt_OnComplete;
            // Progress uses the same remove-then-add step, for the same reason.
            this.ATAqlRUF7W.OnProgress -= this.y6IJDDdKL8;
            this.ATAqlRUF7W.OnProgress += this.y6IJDDdKL8;
            // The result of Start is returned unchanged. This method does not check the file list,
            // output path or password itself, so an empty list or a null password reaches Start as
            // given.
            return this.ATAqlRUF7W.Start(sourceFiles, outputFile, password, consoleUsage, debugDir);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FastEncrypt_Stop() => this.ATAqlRUF7W.Stop();

        /// <summary>
        /// Pause goes through a member of this class that receives the encryptor, while Stop and
        /// Resume call the encryptor directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FastEncrypt_Pause() => PauseFastEncrypt(this.ATAqlRUF7W);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FastEncrypt_Resume() => this.ATAqlRUF7W.Resume();

        /// <summary>
        /// The audio, output and renderer settings in this class are plain field stores with no
        /// side effects. No range or consistency checks happen when they are set.
        /// </summary>
        public int Audio_Codec_BPS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.nXQqubURHO;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.nXQqubURHO = value;
        }

        public int Audio_Codec_Channels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.IjfqHuiiZv;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.IjfqHuiiZv = value;
        }

        /// <summary>
        /// Localizable(false) tells the Windows Forms designer not to put this string into
        /// per-culture resources. The other string properties marked this way are treated the same.
        /// </summary>
        [Localizable(false)]
        public string Audio_Codec_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.up8qQQAYin;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.up8qQQAYin = value;
        }

        public int Audio_Codec_SampleRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.SKLqOc5ni0;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.SKLqOc5ni0 = value;
        }

        public bool Audio_Effects_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.v7tq29iC4b;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.v7tq29iC4b = value;
        }

        public int Audio_LAME_CBR_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.rN9qboC5Hq;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.rN9qboC5Hq = value;
        }

        public VFLameChannelsMode Audio_LAME_Channels_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.jUMq7jDbsh;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.jUMq7jDbsh = value;
        }

        public bool Audio_LAME_Copyright
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.WLwqC0c72b;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.WLwqC0c72b = value;
        }

        public bool Audio_LAME_CRC_Protected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.XZ3q0TTfGe;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.XZ3q0TTfGe = value;
        }

        public bool Audio_LAME_Disable_Short_Blocks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.J25q8ueAAZ;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.J25q8ueAAZ = value;
        }

        public bool Audio_LAME_Enable_Xing_VBR_Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.odwqceSbuG;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.odwqceSbuG = value;
        }

        public int Audio_LAME_Encoding_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.LJWqv4EqX2;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.LJWqv4EqX2 = value;
        }

        public bool Audio_LAME_Force_Mono
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.IgQqBGRPEl;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.IgQqBGRPEl = value;
        }

        public bool Audio_LAME_Keep_All_Frequencies
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.eQyqwA9C7U;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.eQyqwA9C7U = value;
        }

        public bool Audio_LAME_Mode_Fixed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.vLOqnaeWH8;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.vLOqnaeWH8 = value;
        }

        public bool Audio_LAME_Original
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.BZ1qyNjyPn;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.BZ1qyNjyPn = value;
        }

        public int Audio_LAME_Sample_Rate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.cMrqomCa8J;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.cMrqomCa8J = value;
        }

        public bool Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.BYaqtnQKcn;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.BYaqtnQKcn = value;
        }

        public bool Audio_LAME_Strict_ISO_Compliance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.R1pqiZYSoc;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.R1pqiZYSoc = value;
        }

        public bool Audio_LAME_UseInAVI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.xe5qz4vF9E;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.xe5qz4vF9E = value;
        }

        public int Audio_LAME_VBR_Max_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.do74apuyJl;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.do74apuyJl = value;
        }

        /// <summary>
        /// Stored as given. Nothing here checks it against Audio_LAME_VBR_Max_Bitrate, so a minimum
        /// above the maximum is accepted at this point.
        /// </summary>
        public int Audio_LAME_VBR_Min_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.SUV45hA2a4;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.SUV45hA2a4 = value;
        }

        public bool Audio_LAME_VBR_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.ViC4pautdV;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.ViC4pautdV = value;
        }

        public int Audio_LAME_VBR_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.B4o4Vxisj8;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.B4o4Vxisj8 = value;
        }

        public bool Audio_LAME_Voice_Encoding_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.xt843UYXCT;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.xt843UYXCT = value;
        }

        public int Audio_OggVorbis_AvgBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.Qp04NLWMpy;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.Qp04NLWMpy = value;
        }

        public int Audio_OggVorbis_MaxBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.rx24DcSc3T;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.rx24DcSc3T = value;
        }

        /// <summary>
        /// Like the average and maximum, this is stored without any range check. The order minimum
        /// ≤ average ≤ maximum is not enforced here.
        /// </summary>
        public int Audio_OggVorbis_MinBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.vGY4d1LjM6;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.vGY4d1LjM6 = value;
        }

        public VFVorbisMode Audio_OggVorbis_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.fOq4W8ETHN;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.fOq4W8ETHN = value;
        }

        public int Audio_OggVorbis_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.O0y4IZcmEP;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.O0y4IZcmEP = value;
        }

        public bool Audio_Preview_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.I7n4G6sk9t;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.I7n4G6sk9t = value;
        }

        public bool Audio_Use_Compression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.DAt4Y5bnRB;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.DAt4Y5bnRB = value;
        }

        [Localizable(false)]
        public string Custom_Output_Audio_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.a6h4Ev4ktS;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.a6h4Ev4ktS = value;
        }

        public bool Custom_Output_Audio_Codec_Use_Filters_Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.WXv4jtRxGC;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.WXv4jtRxGC = value;
        }

        public bool Custom_Output_Mux_Filter_Is_Encoder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.jLl4PAkNKX;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.jLl4PAkNKX = value;
        }

        [Localizable(false)]
        public string Custom_Output_Mux_Filter_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.L8u4X9kqgl;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.L8u4X9kqgl = value;
        }

        public string Custom_Output_Special_FileWriter_Filter_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.geF4hnsKE8;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.geF4hnsKE8 = value;
        }

        public bool Custom_Output_Special_FileWriter_Needed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.w7W4KoAypV;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.w7W4KoAypV = value;
        }

        [Localizable(false)]
        public string Custom_Output_Video_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.SL74xP4jJ8;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.SL74xP4jJ8 = value;
        }

        public bool Custom_Output_Video_Codec_Use_Filters_Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.tqX4ZdTkeo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.tqX4ZdTkeo = value;
        }

        [Localizable(false)]
        public string Debug_Dir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.H3Hqq7N1dq;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The field is set before the call below, so that call sees the new directory. The
                // call runs on every assignment, even when the value is unchanged.
                this.H3Hqq7N1dq = value;
                this.NLogInit();
            }
        }

        public bool Debug_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.w88q4V3Wt4;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag is stored first so the call below sees it. As with Debug_Dir, the call
                // runs on every set, including repeats of the same value.
                this.w88q4V3Wt4 = value;
                this.NLogInit();
            }
        }

        public int DV_Capture_Audio_Channels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.wAh4FQEZ1N;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.wAh4FQEZ1N = value;
        }

        public int DV_Capture_Audio_SampleRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.ora4f9xUaa;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.ora4f9xUaa = value;
        }

        public bool DV_Capture_Type2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.zw04ALGNTT;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.zw04ALGNTT = value;
        }

        public VFDVVideoFormat DV_Capture_Video_Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.x2e41Q0FET;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.x2e41Q0FET = value;
        }

        public VFVideoEditMode Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.pRs4kM2Lhw;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.pRs4kM2Lhw = value;
        }

        [Localizable(false)]
        public string Output_Filename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.wmF4r76bDQ;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.wmF4r76bDQ = value;
        }

        public VFVideoEditOutputFormat Output_Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.mR94MijZFS;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.mR94MijZFS = value;
        }

        public bool Video_Renderer_Aspect_Ratio_Override
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.QYo4RhoXY1;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.QYo4RhoXY1 = value;
        }

        /// <summary>
        /// Zero or negative values are not rejected here, and Video_Renderer_Aspect_Ratio_Y is
        /// likewise stored as given.
        /// </summary>
        public int Video_Renderer_Aspect_Ratio_X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.J4Y4U17o4o;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.J4Y4U17o4o = value;
        }

        public int Video_Renderer_Aspect_Ratio_Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.CuN4SnT6LK;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.CuN4SnT6LK = value;
        }

        public Color Video_Renderer_BackgroundColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.qLy4gg8nlv;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.qLy4gg8nlv = value;
        }

        public bool Video_Renderer_Flip_Horizontal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.G7F4sSjr19;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.G7F4sSjr19 = value;
        }

        public bool Video_Renderer_Flip_Vertical
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.rjL4lEnCkK;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.rjL4lEnCkK = value;
        }
    }
}
