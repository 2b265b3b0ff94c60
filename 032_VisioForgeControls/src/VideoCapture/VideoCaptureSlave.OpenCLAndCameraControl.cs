/*
 * Exposes runtime controls for a capture session. These cover a list of OpenCL effects kept on
 * dsOpenCL, paired lists of extra audio device names and formats, DirectShow camera-control
 * properties, a stream-buffer player source, saving settings to a file, seeking on an FFmpeg
 * IP-camera source, and audio input volume. Most methods test a field assigned elsewhere and
 * return false or 0 when it is null, without throwing. Effect edits rebuild the OpenCL kernel only
 * while Status is Run; otherwise they only change the stored effect list.
 */
using DirectShowLib;

namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.OpenCL;
    using VisioForge.Types;
    using NLog;

    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region OpenCL Effects
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OpenCL_AddEffect(string name, VFOpenCLEffectType type, bool enabled, int parameter)
        {
            // NoteFeature runs before the null check, so the call is recorded even when no OpenCL
            // filter exists and the method returns false.
            NoteFeature("AddEffect", "OpenCL");

            if (dsOpenCL == null)
            {
                return false;
            }

            // The effect carries exactly one int parameter; the empty object initializer sets
            // nothing beyond the constructor.
            VFOpenCLEffectBase effect = new VFOpenCLEffectBase(name, type, enabled) { };
            effect.Parameters.Add(parameter);
            
            // No uniqueness check is made on name, so adding the same name twice leaves two
            // entries in the list.
            dsOpenCL.Effects.Add(effect);

            // The kernel is rebuilt immediately only during capture, so a running graph sees the
            // new effect at once.
            if (Status == VFVideoCaptureStatus.Run)
            {
                dsOpenCL.UpdateKernel();
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OpenCL_UpdateEffect(string name, bool enabled, int parameter)
        {
            NoteFeature("UpdateEffect", "OpenCL");

            if (dsOpenCL == null)
            {
                return false;
            }

            // Only the first effect whose name matches is changed, because of the break; later
            // duplicates keep their old state.
            foreach (VFOpenCLEffectBase effect in dsOpenCL.Effects)
            {
                if (effect.Name == name)
                {
                    effect.Enabled = enabled;
                    // Clearing before adding leaves the effect with exactly one parameter, the
                    // value just passed, whatever it held before.
                    effect.Parameters.Clear();
                    effect.Parameters.Add(parameter);

                    if (Status == VFVideoCaptureStatus.Run)
                    {
                        dsOpenCL.UpdateKernel();
                    }

                    break;
                }
            }

            // True is returned even when no effect matched the name, so the result only says that
            // the OpenCL filter is present.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OpenCL_AddEffect(string name, VFOpenCLEffectType type, bool enabled, float parameter)
        {
            NoteFeature("AddEffect", "OpenCL");

            if (dsOpenCL == null)
            {
                return false;
            }

            VFOpenCLEffectBase effect = new VFOpenCLEffectBase(name, type, enabled) { };
            // Same flow as the int overload, but the single stored parameter is a float.
            effect.Parameters.Add(parameter);

            dsOpenCL.Effects.Add(effect);

            if (Status == VFVideoCaptureStatus.Run)
            {
                dsOpenCL.UpdateKernel();
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OpenCL_UpdateEffect(string name, bool enabled, float parameter)
        {
            NoteFeature("UpdateEffect", "OpenCL");

            if (dsOpenCL == null)
            {
                return false;
            }

            foreach (VFOpenCLEffectBase effect in dsOpenCL.Effects)
            {
                // The static String.Equals does the same ordinal comparison as == and tolerates a
                // null name on either side.
                if (System.String.Equals(effect.Name, name))
                {
                    effect.Enabled = enabled;
                    effect.Parameters.Clear();
                    effect.Parameters.Add(parameter);

                    if (Status == VFVideoCaptureStatus.Run)
                    {
                        dsOpenCL.UpdateKernel();
                    }

                    break;
                }
            }

            // As with the int overload, an unknown name still yields true.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OpenCL_AddEffect(string name, VFOpenCLEffectType type, bool enabled)
        {
            NoteFeature("AddEffect", "OpenCL");

            if (dsOpenCL == null)
            {
                return false;
            }

            // This overload stores no parameter at all; the effect keeps whatever the constructor
            // sets up.
            VFOpenCLEffectBase effect = new VFOpenCLEffectBase(name, type, enabled);
            dsOpenCL.Effects.Add(effect);

            if (Status == VFVideoCaptureStatus.Run)
            {
                dsOpenCL.UpdateKernel();
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OpenCL_UpdateEffect(string name, bool enabled)
        {
            NoteFeature("UpdateEffect", "OpenCL");

            if (dsOpenCL == null)
            {
                return false;
            }

            foreach (VFOpenCLEffectBase effect in dsOpenCL.Effects)
            {
                if (System.String.Equals(effect.Name, name))
                {
                    effect.Enabled = enabled;
                    // Parameters are cleared and nothing is added, so a previously parameterised
                    // effect ends up with none.
                    effect.Parameters.Clear();

                    if (Status == VFVideoCaptureStatus.Run)
                    {
                        dsOpenCL.UpdateKernel();
                    }

                    break;
                }
            }

            return true;
        }
        #endregion

        #region Audio Capture device

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Additional_Audio_CaptureDevice_Add(string name, string format)
        {
            // The name and format lists are parallel: every add appends to both, so index i pairs
            // a device with its format.
            this.additionalAudioSourceNames.Add(name);
            this.additionalAudioSourceFormatList.Add(format);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Additional_Audio_CaptureDevice_Add(string name)
        {
            this.additionalAudioSourceNames.Add(name);
            // An empty format is appended so both lists stay the same length and indices keep
            // lining up.
            this.additionalAudioSourceFormatList.Add(string.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Additional_Audio_CaptureDevice_Clear()
        {
            // Both lists are cleared together to keep them aligned.
            this.additionalAudioSourceNames.Clear();
            this.additionalAudioSourceFormatList.Clear();
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_CameraControl_Set(VFCameraControlProperty property, int value, VFCameraControlFlags flags)
        {
            if (cameraControlInterface == null)
            {
                return false;
            }

            // The library enums are cast directly to the DirectShowLib enums, so their numeric
            // values must match one to one. A result of 0 is S_OK.
            int result = cameraControlInterface.Set((CameraControlProperty)property, value, (CameraControlFlags)flags);

            // The caller is blocked for half a second after every Set call, whether it succeeded
            // or failed.
            Thread.Sleep(500);

            if (result != 0x00)
            {
                _logger.Error("Error Set Params: 0x" + result);
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_CameraControl_Get(VFCameraControlProperty property, out int value, out VFCameraControlFlags flags)
        {
            // The outputs are zeroed first so that a null interface leaves callers with 0 values.
            value = 0;
            flags = 0;

            if (cameraControlInterface == null)
            {
                return false;
            }

            int result = cameraControlInterface.Get((CameraControlProperty)property, out value, out CameraControlFlags dsflags);
            // Flags are converted before the result is checked, so on failure they hold whatever
            // the interface returned.
            flags = (VFCameraControlFlags)dsflags;

            if (result != 0)
            {
                _logger.Error("Error Get Params: 0x" + result);
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_CameraControl_GetRange(VFCameraControlProperty property, out int min, out int max, out int step, out int default_, out VFCameraControlFlags flags)
        {
            // All five outputs start at zero for the null-interface path. After a failed GetRange
            // they hold whatever the interface wrote.
            min = 0;
            max = 0;
            step = 0;
            default_ = 0;
            flags = 0;

            if (cameraControlInterface == null)
            {
                return false;
            }

            int res = cameraControlInterface.GetRange((CameraControlProperty)property, out min, out max, out step, out default_, out CameraControlFlags dsflags);

            flags = (VFCameraControlFlags)dsflags;

            if (res != 0)
            {
                _logger.Error("Error GetRange Params: 0x" + res);
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SBE_Player_Start()
        {
            // Start reports success as an int equal to 0, while the other player calls return bool
            // directly.
            return (this.sbePlayerSource != null) && (this.sbePlayerSource.Start() == 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SBE_Player_Stop()
        {
            return (this.sbePlayerSource != null) && this.sbePlayerSource.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SBE_Player_Pause()
        {
            return (this.sbePlayerSource != null) && this.sbePlayerSource.Pause();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SBE_Player_Resume()
        {
            return (this.sbePlayerSource != null) && this.sbePlayerSource.Run();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SBE_Player_SetPosition(int position)
        {
            return (this.sbePlayerSource != null) && this.sbePlayerSource.SetPosition(position);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SBE_Player_GetDuration()
        {
            // Without a player source, duration and position read as 0 rather than throwing.
            return this.sbePlayerSource != null ? this.sbePlayerSource.GetDuration() : 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SBE_Player_GetPosition()
        {
            return this.sbePlayerSource != null ? this.sbePlayerSource.GetPosition() : 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Settings_Save([Localizable(false)] string filename)
        {
            try
            {
                // The string is built before the old file is touched, so a serializer exception
                // leaves the existing file in place.
                string value = this.Settings_SaveToString();
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                // When the serialized text is empty the old file is still deleted, no new file is
                // written, and the method returns true.
                if (string.IsNullOrEmpty(value) == false)
                {
                    StreamWriter f = File.CreateText(filename);
                    // WriteLine appends a line terminator after the settings text.
                    f.WriteLine(value);
                    f.Close();
                }

                return true;
            }
            catch
            {
                // Any exception, from serializing, deleting or writing, is logged and turned into
                // false.
                _logger.Error("Unable to save settings.");

                return false;
            }
        }

        #region IPCamera

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IP_Camera_CheckAvailable(string url)
        {
            NoteFeature("IPCamera.CheckAvailable", "Main");

            try
            {
                // Exceptions from the FFmpeg connection check are treated as the camera being
                // unavailable.
                return DSFFMPEGAPI.FFCheckConnection(url);
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IP_Camera_RTSP_SetPosition(int position)
        {
            NoteFeature("IPCamera.RTSP.SetPosition", "Main");

            try
            {

                if (ipCameraFFMPEGSource != null)
                {
                    // Seeking goes through the source filter's IMediaSeeking; a filter without it
                    // makes the method return false.
                    IMediaSeeking mediaSeeking = ipCameraFFMPEGSource.Filter as IMediaSeeking;

                    if (mediaSeeking != null)
                    {
                        // Position is in milliseconds and is converted to 100-nanosecond units:
                        // 1500 ms becomes 15,000,000. The 10000L literal makes the product long,
                        // so large values do not overflow int. NoPositioning leaves the stop time
                        // unchanged.
                        int hr = mediaSeeking.SetPositions(
                            new DsLong(position * 10000L),
                            AMSeekingSeekingFlags.AbsolutePositioning,
                            new DsLong(0),
                            AMSeekingSeekingFlags.NoPositioning);
                        // The interface is the filter's own wrapper, so it is not released here.

                        return hr == 0;
                    }
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IP_Camera_RTSP_GetPosition(out int position)
        {
            NoteFeature("IPCamera.RTSP.GetPosition", "Main");

            try
            {

                if (ipCameraFFMPEGSource != null)
                {
                    IMediaSeeking mediaSeeking = ipCameraFFMPEGSource.Filter as IMediaSeeking;

                    if (mediaSeeking != null)
                    {
                        int hr = mediaSeeking.GetCurrentPosition(out long pos);
                        // The reverse conversion divides by 10000: 15,000,000 units gives 1500 ms,
                        // and fractions are truncated by the cast. Position is set even when hr is
                        // nonzero.
                        position = (int)(pos / 10000.0);
                        return hr == 0;
                    }
                }
            }
            catch
            {
            }

            // This is reached when there is no source, no seeking interface, or an exception, so
            // callers always receive a defined 0.
            position = 0;
            return false;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Audio_CaptureDevice_SetVolume(int volume, bool autoGain)
        {
            try
            {
                // Volume is a percentage scaled to a fraction: 75 becomes 0.75.
                double volume1 = (double)volume / 100;
                if (this.audioCaptureInput != null)
                {
                    if (autoGain)
                    {
                        // With autoGain, -1 is passed instead of the scaled value, and the volume
                        // argument is ignored.
                        this.audioCaptureInput.VolumeSet(-1);
                    }
                    else
                    {
                        this.audioCaptureInput.VolumeSet(volume1);
                    }
                }

                // True is also returned when no audio input exists, so it only means that no
                // exception occurred.
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
