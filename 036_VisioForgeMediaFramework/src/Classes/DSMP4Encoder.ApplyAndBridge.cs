/*
 * Pushes the configured video, muxer, audio, encryption and streaming settings into the DirectShow
 * filters of an MP4 encoding graph, and starts or stops a separate bridge graph. Apply casts the
 * H.264 encoder filter to each configuration interface it might expose and calls the matching
 * settings method, with encryption deciding which Intel and NVEnc interfaces are used. Audio goes
 * through either the LAME filters or up to eight AAC filters, each tried against two AAC
 * interfaces. Most filter fields are read with null-conditional access, so filters that are absent
 * are skipped.
 */
using System;

using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Encodes audio and video data to and muxes it to an MP4 file using selected mp4 muxer.
    /// </summary>
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder
    {
        private void Apply()
        {
            // One encoder filter is cast to several interfaces; each cast yields null when the
            // filter lacks that interface, so only the interfaces the encoder actually implements
            // get configured.
            IH264Encoder iH264Encoder = h264EncoderFilter?.Filter as IH264Encoder;
            if (iH264Encoder != null)
            {
                ApplyH264LegacySettings(iH264Encoder);
            }

            IIntelConfigureVideoEncoder intelConfigureVideoEncoderV = h264EncoderFilter?.Filter as IIntelConfigureVideoEncoder;
            // The V10 Intel and NVEnc interfaces are configured only without encryption, and the
            // V9 Intel interface below only with it, so a filter exposing both Intel interfaces
            // gets exactly one of them configured.
            if (intelConfigureVideoEncoderV != null && !Encryption_Enabled)
            {
                ApplyH264SettingsV10(intelConfigureVideoEncoderV);
            }

            INVEncConfig nVEncConfig = h264EncoderFilter?.Filter as INVEncConfig;
            if (nVEncConfig != null && !Encryption_Enabled)
            {
                ApplyH264SettingsNVEnc(nVEncConfig);
            }

            IIntelConfigureVideoEncoderV9 intelConfigureVideoEncoderV2 = h264EncoderFilter?.Filter as IIntelConfigureVideoEncoderV9;
            if (intelConfigureVideoEncoderV2 != null && Encryption_Enabled)
            {
                ApplyH264SettingsV9(intelConfigureVideoEncoderV2);
            }

            if (dsMuxer?.Filter is IMP4V10MuxerConfig iMP4V10MuxerConfig)
            {
                ApplyMP4V10Settings(iMP4V10MuxerConfig);
            }

            if (AudioEnabled)
            {
                // LAME and AAC are exclusive; each of the eight per-stream LAME filters applies
                // its own settings when present.
                if (Audio_Use_LAME)
                {
                    lameFilter1?.Apply();
                    lameFilter2?.Apply();
                    lameFilter3?.Apply();
                    lameFilter4?.Apply();
                    lameFilter5?.Apply();
                    lameFilter6?.Apply();
                    lameFilter7?.Apply();
                    lameFilter8?.Apply();
                }
                else
                {
                    // Collecting the eight AAC filters lets one loop handle them; a null entry
                    // makes both casts yield null, which each overload ignores.
                    DSBaseFilter[] aacFilters =
                    {
                        aacFilter1,
                        aacFilter2,
                        aacFilter3,
                        aacFilter4,
                        aacFilter5,
                        aacFilter6,
                        aacFilter7,
                        aacFilter8
                    };

                    foreach (DSBaseFilter aacFilter in aacFilters)
                    {
                        // Both overloads run because the filter may implement either AAC
                        // interface; the one it lacks receives null and does nothing.
                        ApplyAACSettings(aacFilter?.Filter as IVFAACEncoder);
                        ApplyAACSettings(aacFilter?.Filter as IMonogramAACEncoder);
                    }
                }
            }

            if (Encryption_Enabled)
            {
                ApplyEncryptorSettings();
            }

            // When streaming, the muxer's output name becomes the streaming URL, or a fixed local
            // RTSP address when no URL is set.
            if (NetworkStreaming_Enabled && dsMuxer.Filter is IFileSinkFilter fileSinkFilter)
            {
                if (!string.IsNullOrEmpty(NetworkStreaming_URL))
                {
                    fileSinkFilter.SetFileName(NetworkStreaming_URL, null);
                }
                else
                {
                    fileSinkFilter.SetFileName("rtsp://localhost:5554/vfstream", null);
                }
            }
        }

        private void ApplyAACSettings(IVFAACEncoder intf)
        {
            if (intf != null)
            {
                // SSR is logged and replaced by Low in the shared AAC settings, so later filters
                // and later calls also see Low.
                if (AAC.Object == VFAACObject.VFAACObjectSSR)
                {
                    Logger?.Error("AAC encoder SSR object mode currently not supported. Please use any other mode.");
                    AAC.Object = VFAACObject.VFAACObjectLow;
                }

                intf.SetOutputFormat((uint)AAC.Output);
                intf.SetProfile((uint)AAC.Object);
                // Bitrate is held in kbit/s and sent in bit/s, e.g. 128 becomes 128000.
                intf.SetBitRate((uint)(AAC.Bitrate * 1000));

                // VBR quality is sent only when positive; zero or below leaves the encoder's own
                // setting.
                if (aacVbrQuality > 0)
                {
                    intf.SetVbrQuality((uint)(short)aacVbrQuality);
                }
            }
        }

        private void ApplyAACSettings(IMonogramAACEncoder intf)
        {
            if (intf != null)
            {
                // MPEG-2 forces ADTS output in the shared settings, which also changes what later
                // filters receive from the other overload.
                if (AAC.Version == VFAACVersion.VFAACVersionMPEG2)
                {
                    AAC.Output = VFAACOutput.VFAACOutputADTS;
                }

                AACConfig mDSConfigStructure = new AACConfig
                {
                    bitrate = AAC.Bitrate * 1000,
                    object_type = (int)AAC.Object,
                    output_type = (int)AAC.Output,
                    version = (int)AAC.Version
                };

                intf.SetConfig(ref mDSConfigStructure);
            }
        }

        /// <summary>
        /// Starts the Filter Graph.
        /// </summary>
        public void BridgeStart()
        {
            // Any nonzero HRESULT is logged rather than thrown, so callers see no failure from
            // this method.
            int num = bridgeGraphControl.Run();
            if (num != 0)
            {
                Logger?.Error("Unable to run bridge graph. HRESULT=" + num);
            }
        }

        /// <summary>
        /// Stop the Bridge Graph Control.
        /// </summary>
        public void BridgeStop()
        {
            int num = bridgeGraphControl.Stop();
            if (num != 0)
            {
                // The HRESULT is logged as eight hex digits, e.g. -2147467259 becomes 80004005.
                Logger?.Error("dsSeparateCaptureMediaControl: unable to stop. hr=0x" + num.ToString("x8"));
            }
        }
    }
}
