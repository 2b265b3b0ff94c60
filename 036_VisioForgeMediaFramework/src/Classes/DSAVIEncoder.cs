namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// AVI (or Matroska) output: an optional video compressor, one audio compressor or LAME encoder
    /// per audio stream, the multiplexer and the file writer.
    /// </summary>
    public partial class DSAVIEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        private const int MaxAudioStreams = 8;

        private readonly DSSimpleBaseFilter[] audioEncoders = new DSSimpleBaseFilter[MaxAudioStreams];

        private DSBaseFilter mux;

        private DSFileWriter fileWriter;

        private DSCatFilter videoCompressor;

        private DSInfTee infTee;

        private IFilterGraph2 graph;

        private bool disposed;

        public DSAVIEncoder()
        {
            this.Name = "AVI encoder";
        }

        public DSAVIEncoder(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "AVI encoder";
        }

        public string Filename { get; set; }

        /// <summary>
        /// Writes Matroska through the Matroska muxer instead of AVI.
        /// </summary>
        public bool Matroska { get; set; }

        public bool UseInfTee { get; set; }

        public bool VideoUseCompression { get; set; }

        public bool VideoUseCompressionDecodeUncompressedToRGB { get; set; }

        /// <summary>
        /// The same setting as <see cref="VideoUseCompressionDecodeUncompressedToRGB"/>.
        /// </summary>
        public bool Video_Use_Compression_DecodeUncompressedToRGB
        {
            get => this.VideoUseCompressionDecodeUncompressedToRGB;
            set => this.VideoUseCompressionDecodeUncompressedToRGB = value;
        }

        /// <summary>
        /// Name of the video compressor (video compressors category).
        /// </summary>
        public string VideoCodec { get; set; }

        public bool ForceVideoFormat { get; set; }

        public double ForcedVideoFrameRate { get; set; }

        public bool CaptureFrameRateEnabled { get; set; }

        public double CaptureFrameRate { get; set; }

        public bool AudioEnabled { get; set; }

        public bool AudioUseCompression { get; set; }

        /// <summary>
        /// Name of the audio compressor (audio compressors category).
        /// </summary>
        public string AudioCodec { get; set; }

        public int AudioBPS { get; set; }

        public int AudioChannels { get; set; }

        public int AudioSampleRate { get; set; }

        /// <summary>
        /// The same setting as <see cref="AudioSampleRate"/>.
        /// </summary>
        public int AudioSamplesPerSec
        {
            get => this.AudioSampleRate;
            set => this.AudioSampleRate = value;
        }

        /// <summary>
        /// Encodes the audio streams with LAME (MP3) instead of the audio compressor.
        /// </summary>
        public bool AudioUseLame { get; set; }

        /// <summary>
        /// The same setting as <see cref="AudioUseLame"/>.
        /// </summary>
        public bool AudioLameUseInAVI
        {
            get => this.AudioUseLame;
            set => this.AudioUseLame = value;
        }

        public int AudioLameCbrBitrate { get; set; }

        public VFLameChannelsMode AudioLameChannelsMode { get; set; }

        public bool AudioLameCopyright { get; set; }

        public bool AudioLameCrcProtected { get; set; }

        public bool AudioLameDisableShortBlocks { get; set; }

        public bool AudioLameEnableXingVbrTag { get; set; }

        public int AudioLameEncodingQuality { get; set; }

        public bool AudioLameForceMono { get; set; }

        public bool AudioLameKeepAllFrequencies { get; set; }

        public bool AudioLameModeFixed { get; set; }

        public bool AudioLameOriginal { get; set; }

        public int AudioLameSampleRate { get; set; }

        public bool AudioLameStrictIsoCompliance { get; set; }

        /// <summary>
        /// The same setting as <see cref="AudioLameStrictIsoCompliance"/>.
        /// </summary>
        public bool AudioLameStrictISOCompliance
        {
            get => this.AudioLameStrictIsoCompliance;
            set => this.AudioLameStrictIsoCompliance = value;
        }

        public bool AudioLameStrictlyEnforceVbrMinBitrate { get; set; }

        public int AudioLameVbrMaxBitrate { get; set; }

        public int AudioLameVbrMinBitrate { get; set; }

        public bool AudioLameVbrMode { get; set; }

        public int AudioLameVbrQuality { get; set; }

        public bool AudioLameVoiceEncodingMode { get; set; }

        public bool AudioStreamEnabled2 { get; set; }

        public bool AudioStreamEnabled3 { get; set; }

        public bool AudioStreamEnabled4 { get; set; }

        public bool AudioStreamEnabled5 { get; set; }

        public bool AudioStreamEnabled6 { get; set; }

        public bool AudioStreamEnabled7 { get; set; }

        public bool AudioStreamEnabled8 { get; set; }

        public bool IntfAvailable { get; private set; }

        /// <summary>
        /// Adds the multiplexer, the file writer and, as the settings ask, the inf tee and the
        /// audio encoders to the graph.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            this.graph = filterGraph;

            this.mux = new DSBaseFilter(this.Logger);
            bool res = this.Matroska
                ? this.mux.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFMatroskaMuxer)
                : this.mux.InitCLSID(filterGraph, new DSFilterInitInfo(EncoderGraphHelper.CLSID_AviMux, "AVI Mux"));
            if (!res)
            {
                Logger?.Error("AVI: Unable to add multiplexer.");
                return false;
            }

            this.fileWriter = new DSFileWriter(this.Logger);
            if (!this.fileWriter.Init(filterGraph, this.Filename))
            {
                Logger?.Error("AVI: Unable to add file writer: " + this.Filename);
                return false;
            }

            if (this.UseInfTee)
            {
                this.infTee = new DSInfTee();
                if (!this.infTee.Init(filterGraph))
                {
                    Logger?.Error("AVI: Unable to add Inf Tee.");
                }
            }

            if (this.AudioEnabled)
            {
                for (int i = 0; i < MaxAudioStreams; i++)
                {
                    if (this.AudioStreamEnabled(i))
                    {
                        this.audioEncoders[i] = this.InitAudioEncoder(filterGraph, i);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the video compressor that <see cref="VideoCodec"/> names, when compression is on.
        /// </summary>
        public bool AddVideoCapture()
        {
            if (!this.VideoUseCompression || string.IsNullOrEmpty(this.VideoCodec) || this.videoCompressor != null)
            {
                return true;
            }

            this.videoCompressor = new DSCatFilter(this.Logger)
            {
                Name = this.VideoCodec,
                FilterCategory = FilterCategory.VideoCompressorCategory
            };

            if (!this.videoCompressor.Init(this.graph))
            {
                Logger?.Error("AVI: Unable to add video compressor: " + this.VideoCodec);
                this.videoCompressor = null;
                return false;
            }

            return true;
        }

        public bool InitIntf()
        {
            this.IntfAvailable = this.mux?.Filter != null && this.fileWriter != null && this.fileWriter.InitIntf();
            return this.IntfAvailable;
        }

        /// <summary>
        /// Connects the video pin through the inf tee and the compressor (when used) to the
        /// multiplexer.
        /// </summary>
        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || outputPin == null || this.mux == null)
            {
                return -1;
            }

            if (this.ForceVideoFormat && this.ForcedVideoFrameRate > 0)
            {
                EncoderGraphHelper.ForceFrameRate(outputPin, this.ForcedVideoFrameRate);
            }
            else if (this.CaptureFrameRateEnabled && this.CaptureFrameRate > 0)
            {
                EncoderGraphHelper.ForceFrameRate(outputPin, this.CaptureFrameRate);
            }

            if (this.VideoUseCompression && this.videoCompressor == null)
            {
                this.AddVideoCapture();
            }

            int hr;
            DSSimpleBaseFilter last = null;
            if (this.infTee?.Filter != null)
            {
                hr = this.infTee.ConnectIn(filterGraph, outputPin);
                if (hr != 0)
                {
                    return hr;
                }

                last = this.infTee;
            }

            if (this.videoCompressor != null)
            {
                hr = last == null ? this.videoCompressor.ConnectIn(filterGraph, outputPin) : this.videoCompressor.ConnectIn(filterGraph, last);
                if (hr != 0)
                {
                    Logger?.Error("AVI: Unable to connect video compressor: " + this.VideoCodec);
                    return hr;
                }

                last = this.videoCompressor;
            }

            // The multiplexer's first input takes video.
            return last == null ? this.mux.ConnectIn(filterGraph, outputPin, true) : this.mux.ConnectIn(filterGraph, last);
        }

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            return this.ConnectAudioInX(filterGraph, 0, outputPin);
        }

        /// <summary>
        /// Connects the audio pin of stream <paramref name="index"/> (0 the main one) to its
        /// encoder, or straight to the multiplexer when the stream is not compressed.
        /// </summary>
        public int ConnectAudioIn(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            return this.ConnectAudioInX(filterGraph, index, outputPin);
        }

        public int ConnectAudioInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            if (filterGraph == null || outputPin == null || this.mux == null || index < 0 || index >= MaxAudioStreams)
            {
                return -1;
            }

            var encoder = this.audioEncoders[index];
            if (encoder == null)
            {
                return this.mux.ConnectIn(filterGraph, outputPin, true);
            }

            int hr = encoder.ConnectIn(filterGraph, outputPin);
            if (hr != 0)
            {
                Logger?.Error("AVI: Unable to connect audio encoder " + (index + 1) + ".");
            }

            return hr;
        }

        /// <summary>
        /// Connects each audio encoder that has its input connected to the multiplexer.
        /// </summary>
        public bool ConnectAudioOut(IFilterGraph2 filterGraph)
        {
            bool res = true;
            foreach (var encoder in this.audioEncoders)
            {
                if (encoder?.Filter == null || !encoder.GetIn(out IPin inPin) || !PinHelper.PinConnected(inPin))
                {
                    continue;
                }

                if (encoder.GetOutFreePin(out IPin outPin) && !PinHelper.PinConnected(outPin))
                {
                    res &= this.mux.ConnectIn(filterGraph, outPin, true) == 0;
                }
            }

            return res;
        }

        /// <summary>
        /// Applies the LAME settings, connects the audio encoders and the multiplexer to the file
        /// writer.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null || this.mux == null || this.fileWriter == null)
            {
                return false;
            }

            foreach (var encoder in this.audioEncoders)
            {
                (encoder as DSLameEncoder)?.Apply();
            }

            if (this.AudioEnabled && !this.ConnectAudioOut(filterGraph))
            {
                Logger?.Error("AVI: Unable to connect audio encoder to multiplexer.");
            }

            if (this.fileWriter.ConnectIn(filterGraph, this.mux) != 0)
            {
                Logger?.Error("AVI: Unable to connect multiplexer to file writer.");
                return false;
            }

            return true;
        }

        public int ChangeFilename(string filename)
        {
            this.Filename = filename;
            return this.fileWriter == null ? -1 : this.fileWriter.ChangeFilename(filename);
        }

        /// <summary>
        /// Takes the encoder's filters out of the graph it was built in.
        /// </summary>
        public void RemoveFilters()
        {
            EncoderGraphHelper.Remove(this.graph, this.videoCompressor);
            EncoderGraphHelper.Remove(this.graph, this.infTee);
            for (int i = 0; i < MaxAudioStreams; i++)
            {
                EncoderGraphHelper.Remove(this.graph, this.audioEncoders[i]);
                this.audioEncoders[i] = null;
            }

            EncoderGraphHelper.Remove(this.graph, this.mux);
            EncoderGraphHelper.Remove(this.graph, this.fileWriter);
            this.videoCompressor = null;
            this.infTee = null;
            this.mux = null;
            this.fileWriter = null;
        }

        public void Clear() => this.Clear(null);

        public override void Clear(List<IntPtr> dllCache)
        {
            this.videoCompressor?.Clear(dllCache);
            this.infTee?.Clear(dllCache);
            foreach (var encoder in this.audioEncoders)
            {
                encoder?.Clear(dllCache);
            }

            this.mux?.Clear(dllCache);
            this.fileWriter?.Clear(dllCache);
            this.IntfAvailable = false;
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            GC.SuppressFinalize(this);
        }

        private bool AudioStreamEnabled(int index)
        {
            switch (index)
            {
                case 0: return true;
                case 1: return this.AudioStreamEnabled2;
                case 2: return this.AudioStreamEnabled3;
                case 3: return this.AudioStreamEnabled4;
                case 4: return this.AudioStreamEnabled5;
                case 5: return this.AudioStreamEnabled6;
                case 6: return this.AudioStreamEnabled7;
                default: return this.AudioStreamEnabled8;
            }
        }

        private DSSimpleBaseFilter InitAudioEncoder(IFilterGraph2 filterGraph, int index)
        {
            if (this.AudioUseLame)
            {
                var lame = new DSLameEncoder(this.Logger)
                {
                    Name = "LAME encoder " + (index + 1),
                    CBRBitrate = this.AudioLameCbrBitrate,
                    ChannelsMode = this.AudioLameChannelsMode,
                    Copyright = this.AudioLameCopyright,
                    CrcProtected = this.AudioLameCrcProtected,
                    DisableShortBlocks = this.AudioLameDisableShortBlocks,
                    EnableXingVBRTag = this.AudioLameEnableXingVbrTag,
                    EncodingQuality = this.AudioLameEncodingQuality,
                    ForceMono = this.AudioLameForceMono,
                    KeepAllFrequencies = this.AudioLameKeepAllFrequencies,
                    ModeFixed = this.AudioLameModeFixed,
                    Original = this.AudioLameOriginal,
                    SampleRate = this.AudioLameSampleRate,
                    StrictIsoCompliance = this.AudioLameStrictIsoCompliance,
                    StrictlyEnforceVBRMinBitrate = this.AudioLameStrictlyEnforceVbrMinBitrate,
                    VBRMaxBitrate = this.AudioLameVbrMaxBitrate,
                    VBRMinBitrate = this.AudioLameVbrMinBitrate,
                    VBRMode = this.AudioLameVbrMode,
                    VBRQuality = this.AudioLameVbrQuality,
                    VoiceEncodingMode = this.AudioLameVoiceEncodingMode
                };

                if (lame.Init(filterGraph))
                {
                    return lame;
                }

                Logger?.Error("AVI: Unable to add LAME encoder.");
                return null;
            }

            if (!this.AudioUseCompression || string.IsNullOrEmpty(this.AudioCodec))
            {
                return null;
            }

            var acm = new DSACMEncoder(this.Logger)
            {
                CodecName = this.AudioCodec,
                BPS = this.AudioBPS,
                Channels = this.AudioChannels,
                SampleRate = this.AudioSampleRate
            };

            if (acm.Init(filterGraph))
            {
                return acm;
            }

            Logger?.Error("AVI: Unable to add audio compressor: " + this.AudioCodec);
            return null;
        }
    }
}
