/*
 * Copies the H.264 settings held in the NVENC and H264 settings objects into whichever encoder
 * configuration interface is supplied (NVIDIA, Intel V9 or the older H.264 encoder), and
 * configures encryption on the muxer filter. Each H.264 method returns at once when given a null
 * interface, so a filter that lacks that interface is skipped. The encryption method needs a key
 * and a muxer filter that exposes the crypto configuration interface.
 */
using System;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Properties;
using VisioForge.MediaFramework.Classes;


namespace VisioForge.MediaFramework.Classes
{
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// Sets the level, profile, rate control, bitrates, QP, GOP, B-frames and VBV values one
        /// call at a time.
        /// </summary>
        private void ApplyH264SettingsNVEnc(INVEncConfig intf)
        {
            if (intf == null)
            {
                return;
            }

            //Level
            intf.SetLevel(this.NVENC.Level);

            //Profile 
            var profileType = this.NVENC.AVCProfileByName;
            // Maps each listed profile to its NVENC counterpart. Any profile value not listed here
            // throws ArgumentOutOfRangeException, so none of the later settings are applied.
            switch (profileType)
            {
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264Auto:
                    intf.SetProfile(NVEncProfiles.Auto);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264Main:
                    intf.SetProfile(NVEncProfiles.H264_Main);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264Constrained_High:
                    intf.SetProfile(NVEncProfiles.H264_Constrained_High);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264Baseline:
                    intf.SetProfile(NVEncProfiles.H264_Baseline);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264High_444:
                    intf.SetProfile(NVEncProfiles.H264_High444);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264High:
                    intf.SetProfile(NVEncProfiles.H264_High);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264Main_444:
                    intf.SetProfile(NVEncProfiles.H264_High444);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264Progressive_High:
                    intf.SetProfile(NVEncProfiles.H264_Progressive_High);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264Stereo:
                    intf.SetProfile(NVEncProfiles.H264_Stereo);
                    break;
                case VisioForge.Types.VFNVENCVideoEncoderProfile.H264Temporal_Scalabilty:
                    intf.SetProfile(NVEncProfiles.H264_SVC_Temporal_Scalabilty);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }


            intf.SetRateControl(this.NVENC.RateControlByName);
            // The bitrate is multiplied by 1024 before it is passed on. For example, a Bitrate of
            // 5000 is sent as 5120000.
            intf.SetBitrate(this.NVENC.Bitrate * 1024);            
            // Only QPMax is passed, as the single QP value.
            intf.SetQp(this.NVENC.QPMax);

            intf.SetGOP(this.NVENC.GOP);
            intf.SetBFrames(this.NVENC.BFrames);            
            // MaxBitrate is scaled by 1024 in the same way as Bitrate. VBV_BufferSize on the next
            // line is passed unscaled.
            intf.SetVbvBitrate(this.NVENC.MaxBitrate * 1024);
            intf.SetVbvSize(this.NVENC.VBV_BufferSize);            
        }
        /// <summary>
        /// Reads the encoder's current parameter block, overwrites selected fields and writes the
        /// block back. Fields not touched here keep the values the encoder reported.
        /// </summary>
        private void ApplyH264SettingsV9(IIntelConfigureVideoEncoderV9 intf)
        {
            if (intf == null)
            {
                return;
            }

            IntelVideoEncoderParams encoderParams;
            intf.GetParams(out encoderParams);

            // This is a direct numeric cast, so it relies on the two profile enums having matching
            // underlying values.
            encoderParams.profile_idc = (IntelVideoEncoderProfileType)this.H264.Profile;

            // There is no default case, so an unlisted picture type keeps the pc_control value
            // returned by GetParams.
            switch (this.H264.PictureType)
            {
                case VisioForge.Types.VFH264PictureType.Progressive:
                    encoderParams.pc_control = IntelVideoEncoderPCControl.PC_FRAME;
                    break;
                case VisioForge.Types.VFH264PictureType.Field_Top_First:
                    encoderParams.pc_control = IntelVideoEncoderPCControl.PC_FIELD_TFF;
                    break;
                case VisioForge.Types.VFH264PictureType.Field_Bottom_First:
                    encoderParams.pc_control = IntelVideoEncoderPCControl.PC_FIELD_BFF;
                    break;
                case VisioForge.Types.VFH264PictureType.Auto:
                    encoderParams.pc_control = IntelVideoEncoderPCControl.PC_UNSPECIFIED;
                    break;
            }

            encoderParams.level_idc = (IntelVideoEncoderLevelType)this.H264.Level;

            // The IDR period becomes the GOP size, and the P period becomes the reference
            // distance.
            encoderParams.ps_control.GopPicSize = (uint)this.H264.IDR_Period;

            encoderParams.ps_control.GopRefDist = (uint)this.H264.P_Period;

            encoderParams.preset = this.H264.Preset;
            // Auto maps to the balanced mode. Any other value is shifted up by one, so a
            // TargetUsage whose value is 0 becomes target usage 1.
            if (this.H264.TargetUsage == VisioForge.Types.VFH264TargetUsage.Auto) // auto
            {
                encoderParams.target_usage = IntelVideoEncoderTargetUsage.MODE_BALANCED;
            }
            else
            {
                encoderParams.target_usage = (IntelVideoEncoderTargetUsage)(this.H264.TargetUsage + 1);
            }

            // An automatic bitrate is signalled by a bitrate of 0.
            if (this.H264.BitrateAuto)
            {
                encoderParams.rc_control.bitrate = 0;
            }
            else
            {
                encoderParams.rc_control.bitrate = (uint)this.H264.Bitrate;
            }

            // The rate control method is also offset by one. For example, RateControl 0 is sent as
            // method 1.
            encoderParams.rc_control.rc_method = (IntelVideoEncoderRCMethod)((int)this.H264.RateControl+1);
            encoderParams.ps_control.BufferSizeInKB = (uint)this.H264.VBV_BufferSize;

            intf.SetParams2(encoderParams);
        }

        /// <summary>
        /// Pushes each H264 setting through its own put_ call. When the interface is null, nothing
        /// is set.
        /// </summary>
        private void ApplyH264LegacySettings(IH264Encoder intf)
        {
            //H264
            if (intf != null)
            {
                intf.put_Profile((int)this.H264.Profile);
                intf.put_Level((int)this.H264.Level);

                intf.put_MbEncoding((int)this.H264.MBEncoding);

                intf.put_RateControl((int)this.H264.RateControl);
                intf.put_AutoBitrate(this.H264.BitrateAuto);
                intf.put_Bitrate(this.H264.Bitrate);

                intf.put_MaxBitrate(this.H264.MaxBitrate);
                intf.put_MinBitrate(this.H264.MinBitrate);
                intf.put_Usage((int)this.H264.TargetUsage);
                intf.put_SequentialTiming((int)this.H264.SequentialTiming);

                intf.put_GOP(this.H264.IDR_Period);
                // These locals are passed by ref, so any values the filter writes back stay in the
                // locals and never reach the H264 settings.
                int bframes = this.H264.P_Period;
                int all = this.H264.IDR_Period;
                intf.put_SliceIntervals(ref all, ref bframes);
            }
        }

        /// <summary>
        /// SetEncryption settings.
        /// </summary>
        private void ApplyEncryptorSettings()
        {
            // Check key
            if (Encryption_Key == null)
            {
                // With no key, the method logs an error and leaves the muxer unconfigured. Logger
                // may be null, so the call is null-conditional.
                Logger?.Error("Encryption key is null!");
                return;
            }

            // Check encryptor
            IVFRegister registerIntf = ((VisioForge.Shared.Classes.DSSimpleBaseFilter)dsMuxer).Filter as IVFRegister;
            // The license key is applied only when the muxer exposes the register interface and
            // the key is non-empty.
            if (registerIntf != null && !string.IsNullOrEmpty(Encryption_LicenseKey))
            {
                registerIntf.SetLicenseKey(Encryption_LicenseKey);
            }

            // Set encryption parameters
            IVFCryptoConfig intf = ((VisioForge.Shared.Classes.DSSimpleBaseFilter)dsMuxer).Filter as IVFCryptoConfig;
            if (intf != null)
            {
                // The key type and key bytes are handed to the helper together with the logger.
                VFCryptoConfigHelper.ApplyKey(intf, Logger, Encryption_KeyType, Encryption_Key);
            }
            else
            {
                // The muxer filter has no crypto configuration interface, so encryption is not set
                // up and only an error is logged.
                Logger?.Error("Unable to find encryptor filter interface.");
                return;
            }
        }
    }
}
