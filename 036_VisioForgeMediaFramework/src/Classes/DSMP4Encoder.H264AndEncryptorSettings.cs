/*
 * Copies this encoder's stored settings into the configuration interfaces of its DirectShow
 * filters. The NVENC path writes NVENC settings through setter calls, and the two Intel Quick Sync
 * paths take their values from the same H264 settings. One Intel path edits a parameter struct,
 * the other uses separate property setters. The encryptor path configures the muxer filter,
 * applying an optional license key before the encryption key. Each method returns early when its
 * interface or key is missing, so an absent filter feature is skipped, and only the encryptor path
 * logs it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.Interfaces;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// DirectShow MP4 encoder filter.
    /// </summary>
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder
    {
        /// <summary>
        /// Applies the NVIDIA NVENC settings to the video encoder.
        /// </summary>
        /// <param name="intf">NVENC configuration interface.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        private void ApplyH264SettingsNVEnc(INVEncConfig intf)
        {
            if (intf == null)
            {
                return;
            }

            // Plain H264 maps to the Auto profile and H265_Main maps to HEVC_Main; any other value
            // throws before rate control, GOP or bitrate are written, so the filter keeps its old
            // values for those.
            switch (NVENC.Profile)
            {
                case VFNVENCVideoEncoderProfile.H264:
                    intf.SetProfile(NVEncProfiles.Auto);
                    break;

                case VFNVENCVideoEncoderProfile.H264_Baseline:
                    intf.SetProfile(NVEncProfiles.H264_Baseline);
                    break;

                case VFNVENCVideoEncoderProfile.H264_Constrained_High:
                    intf.SetProfile(NVEncProfiles.H264_Constrained_High);
                    break;

                case VFNVENCVideoEncoderProfile.H264_Main:
                    intf.SetProfile(NVEncProfiles.H264_Main);
                    break;

                case VFNVENCVideoEncoderProfile.H264_Progressive_High:
                    intf.SetProfile(NVEncProfiles.H264_Progressive_High);
                    break;

                case VFNVENCVideoEncoderProfile.H264_Stereo:
                    intf.SetProfile(NVEncProfiles.H264_Stereo);
                    break;

                case VFNVENCVideoEncoderProfile.H264_SVC_Temporal_Scalabilty:
                    intf.SetProfile(NVEncProfiles.H264_SVC_Temporal_Scalabilty);
                    break;

                case VFNVENCVideoEncoderProfile.H264_High444:
                    intf.SetProfile(NVEncProfiles.H264_High444);
                    break;

                case VFNVENCVideoEncoderProfile.H264_High:
                    intf.SetProfile(NVEncProfiles.H264_High);
                    break;

                case VFNVENCVideoEncoderProfile.H265_Main:
                    intf.SetProfile(NVEncProfiles.HEVC_Main);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            intf.SetRateControl(NVENC.RateControl);
            intf.SetGOP(NVENC.GOP);
            intf.SetBFrames(NVENC.BFrames);
            // Both bitrates are multiplied by 1024 (a Bitrate of 5000 becomes 5,120,000), while
            // the VBV buffer size below is passed unscaled.
            intf.SetBitrate(NVENC.Bitrate * 1024);
            intf.SetMaxBitrate(NVENC.MaxBitrate * 1024);
            intf.SetVbvSize(NVENC.VBV_BufferSize);
        }

        /// <summary>
        /// Applies Video encoder Intel Quick Sync H.264 settings (DLL >= 9)
        /// </summary>
        /// <param name="intf">Intel QS configuration interface.</param>
        private void ApplyH264SettingsV9([In] IIntelConfigureVideoEncoderV9 intf)
        {
            if (intf == null) // in case cast returns null
            {
                return;
            }

            // The current parameters are read first so that struct fields not set below keep the
            // filter's existing values when the whole struct is written back.
            intf.GetParams(out var param);

            param.profile_idc = this.H264.Profile;
            param.level_idc = this.H264.Level;

            // A picture type not listed here leaves pc_control as GetParams returned it; Auto
            // writes 0 explicitly.
            switch (this.H264.PictureType)
            {
                case VFH264PictureType.Auto:
                    param.pc_control = 0;
                    break;

                case VFH264PictureType.Frame:
                    param.pc_control = IntelVideoEncoderPCControl.PC_FRAME;
                    break;

                case VFH264PictureType.FieldTopFirst:
                    param.pc_control = IntelVideoEncoderPCControl.PC_FIELD_TFF;
                    break;

                case VFH264PictureType.FieldBottomFirst:
                    param.pc_control = IntelVideoEncoderPCControl.PC_FIELD_BFF;
                    break;
            }

            param.ps_control.GopPicSize = (uint)this.H264.GOP;
            // P_Period is written to GopRefDist here, while the legacy encoder receives it as a
            // slice interval.
            param.ps_control.GopRefDist = (uint)this.H264.P_Period;
            param.ps_control.BufferSizeInKB = (uint)this.H264.VBV_BufferSize;

            // With automatic bitrate this interface gets a bitrate of 0 rather than a flag, and
            // MinBitrate and MaxBitrate are not passed on this path.
            if (this.H264.BitrateAuto)
            {
                param.rc_control.bitrate = 0;
            }
            else
            {
                param.rc_control.bitrate = (uint)this.H264.Bitrate;
            }

            // The rate control enum is offset by one when cast, so a RateControl value of 0
            // becomes rc_method 1.
            param.rc_control.rc_method = (IntelVideoEncoderRCMethod)(this.H264.RateControl + 1);
            param.target_usage = this.H264.TargetUsage;
            param.preset = this.H264.Preset;

            // None of the changes above reach the encoder until this call writes the edited struct
            // back.
            intf.SetParams2(param);
        }

        /// <summary>
        /// Applies Video encoder Intel Quick Sync H.264 (LAV) settings (DLL &lt;= 8)
        /// </summary>
        /// <param name="intf">Intel QS configuration interface.</param>
        private void ApplyH264LegacySettings([In] IH264Encoder intf)
        {
            if (intf == null) // in case cast returns null
            {
                return;
            }

            intf.put_Profile((int)this.H264.Profile);
            intf.put_Level((int)this.H264.Level);
            intf.put_MbEncoding((int)this.H264.MBEncoding);
            intf.put_RateControl((int)this.H264.RateControl);
            intf.put_GOP(this.H264.GOP);
            // put_SliceIntervals takes its arguments by ref, so the property values are first
            // copied into locals; properties cannot be passed by ref.
            int idr_period = this.H264.IDR_Period;
            int p_period = this.H264.P_Period;
            intf.put_SliceIntervals(ref idr_period, ref p_period);
            // Unlike the V9 path, auto bitrate is a separate flag here, and the min, normal and
            // max bitrates are still sent alongside it.
            intf.put_AutoBitrate(this.H264.BitrateAuto);
            intf.put_MinBitrate(this.H264.MinBitrate);
            intf.put_Bitrate(this.H264.Bitrate);
            intf.put_MaxBitrate(this.H264.MaxBitrate);
            intf.put_Usage((int)this.H264.TargetUsage);
            intf.put_SequentialTiming((int)this.H264.SequentialTiming);
        }

        private void ApplyEncryptorSettings()
        {
            // A missing key stops the method before the muxer is touched, so the license key is
            // not applied either.
            if (this.Encryption_Key == null)
            {
                Logger?.Error("Encryption key is null!");
                return;
            }

            // The same muxer filter object is queried for both the registration and the crypto
            // interfaces. The license key is set only when that interface exists and the key is
            // non-empty.
            var cbf = dsMuxer.Filter as IVFRegister;

            if (cbf != null && !string.IsNullOrEmpty(this.Encryption_LicenseKey))
            {
                cbf.SetLicenseKey(this.Encryption_LicenseKey);
            }

            var intf = dsMuxer.Filter as IVFCryptoConfig;
            if (intf == null)
            {
                Logger?.Error("Unable to find encryptor filter interface.");
                return;
            }

            // The key type, the key and the logger go to the shared helper, which does the actual
            // key application on the crypto interface.
            VFCryptoConfigHelper.ApplyKey(intf, Logger, this.Encryption_KeyType, this.Encryption_Key);
        }
    }
}
