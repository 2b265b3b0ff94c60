using System;
using VisioForge.MediaFramework.Interfaces;
#if VFSHARED
using DirectShowLib;
#else
using DirectShowLib;
using Serilog;
#endif
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Class provides MP4 file encoding and network streaming features using H.264, MPEG-4 and AAC
    /// </summary>
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder
    {
        /// <summary>
        /// Applies the H.264 and audio encoder settings
        /// </summary>
        private void Apply()
        {
            // encoders

            // H.264
            IH264Encoder h264 = dsEncVfw?.Filter as IH264Encoder;
            if (h264 != null)
            {
                ApplyH264LegacySettings(h264);
            }

            IIntelConfigureVideoEncoder intelV7 = dsEncVfw?.Filter as IIntelConfigureVideoEncoder;
            if (intelV7 != null && !Encryption_Enabled)
            {
                ApplyH264SettingsV10(intelV7);
            }

            INVEncConfig nvenc = dsEncVfw?.Filter as INVEncConfig;
            if (nvenc != null && !Encryption_Enabled)
            {
                ApplyH264SettingsNVEnc(nvenc);
            }

            IIntelConfigureVideoEncoderV9 intelV9 = dsEncVfw?.Filter as IIntelConfigureVideoEncoderV9;
            if (intelV9 != null && Encryption_Enabled)
            {
                ApplyH264SettingsV9(intelV9);
            }

            // video muxers

            IMP4V10MuxerConfig mp4V10 = dsMuxer?.Filter as IMP4V10MuxerConfig;
            if (mp4V10 != null)
            {
                ApplyMP4V10Settings(mp4V10);
            }

            // audio encoders
            if (AudioEnabled)
            {
                if (Audio_Use_LAME)
                {
                    dsEncAudioLAME?.Apply();
                    dsEncAudioLAME2?.Apply();
                    dsEncAudioLAME3?.Apply();
                    dsEncAudioLAME4?.Apply();
                    dsEncAudioLAME5?.Apply();
                    dsEncAudioLAME6?.Apply();
                    dsEncAudioLAME7?.Apply();
                    dsEncAudioLAME8?.Apply();
                }
                else
                {
                    ApplyAACSettings(dsEncAudio?.Filter as IVFAACEncoder);
                    ApplyAACSettings(dsEncAudio?.Filter as IMonogramAACEncoder);

                    ApplyAACSettings(dsEncAudio2?.Filter as IVFAACEncoder);
                    ApplyAACSettings(dsEncAudio2?.Filter as IMonogramAACEncoder);

                    ApplyAACSettings(dsEncAudio3?.Filter as IVFAACEncoder);
                    ApplyAACSettings(dsEncAudio3?.Filter as IMonogramAACEncoder);

                    ApplyAACSettings(dsEncAudio4?.Filter as IVFAACEncoder);
                    ApplyAACSettings(dsEncAudio4?.Filter as IMonogramAACEncoder);

                    ApplyAACSettings(dsEncAudio5?.Filter as IVFAACEncoder);
                    ApplyAACSettings(dsEncAudio5?.Filter as IMonogramAACEncoder);

                    ApplyAACSettings(dsEncAudio6?.Filter as IVFAACEncoder);
                    ApplyAACSettings(dsEncAudio6?.Filter as IMonogramAACEncoder);

                    ApplyAACSettings(dsEncAudio7?.Filter as IVFAACEncoder);
                    ApplyAACSettings(dsEncAudio7?.Filter as IMonogramAACEncoder);

                    ApplyAACSettings(dsEncAudio8?.Filter as IVFAACEncoder);
                    ApplyAACSettings(dsEncAudio8?.Filter as IMonogramAACEncoder);
                }
            }

            if (Encryption_Enabled)
            {
                ApplyEncryptorSettings();
            }

            if (NetworkStreaming_Enabled && dsMuxer.Filter != null)
            {
                IFileSinkFilter output = dsMuxer.Filter as IFileSinkFilter;
                if (output != null)
                {
                    if (!string.IsNullOrEmpty(NetworkStreaming_URL))
                    {
                        output.SetFileName(NetworkStreaming_URL, null);
                    }
                    else
                    {
                        output.SetFileName("rtsp://localhost:5554/vfstream", null);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the AAC encoder settings (IVFAACEncoder)
        /// </summary>
        /// <param name="intf">AAC encoder</param>
        private void ApplyAACSettings(IVFAACEncoder intf)
        {
            if (intf == null)
            {
                return;
            }

            if (AAC.Object == VFAACObject.SSR)
            {
                Logger?.Error("AAC encoder SSR object mode currently not supported. Please use any other mode.");
                AAC.Object = VFAACObject.LC;
            }

            intf.SetOutputFormat((uint)AAC.Output);
            intf.SetProfile((uint)AAC.Object);
            intf.SetBitRate((uint)(AAC.Bitrate * 1000));
            if (audioInputChannels > 0)
            {
                intf.SetInputChannels((short)audioInputChannels);
            }
        }

        /// <summary>
        /// Applies the AAC encoder settings (Monogram)
        /// </summary>
        /// <param name="intf">AAC encoder</param>
        private void ApplyAACSettings(IMonogramAACEncoder intf)
        {
            if (intf == null)
            {
                return;
            }

            AACConfig config = new AACConfig();
            if (AAC.Version == VFAACVersion.MPEG2)
            {
                AAC.Output = VFAACOutput.ADTS;
            }

            config.version = (int)AAC.Version;
            config.output_type = (int)AAC.Output;
            config.object_type = (int)AAC.Object;
            config.bitrate = AAC.Bitrate * 1000;

            intf.SetConfig(ref config);
        }

        /// <summary>
        /// Starts the bridge graph
        /// </summary>
        public void BridgeStart()
        {
            int hr = bridgeMediaControl.Run();
            if (hr != 0)
            {
                Logger?.Error("Unable to run bridge graph. HRESULT=" + hr.ToString());
            }
        }

        /// <summary>
        /// Stops the bridge graph
        /// </summary>
        public void BridgeStop()
        {
            int hr = bridgeMediaControl.Stop();
            if (hr != 0)
            {
                Logger?.Error("dsSeparateCaptureMediaControl: unable to stop. hr=0x" + hr.ToString("x8"));
            }
        }
    }
}
