/*
 * Starts a capture or preview session. It prepares the redistributable lookup, normalizes
 * settings, maps the output-format object to a format value, stops a running session, computes a
 * license level, checks that the output file can be written, and then calls Clear and CaptureMain.
 * isStarted and isStarting track progress: isStarting stays true until the method ends, and
 * isStarted becomes true only after CaptureMain and OnStart return. Errors inside the main try
 * block are logged rather than thrown, but the redistributable setup runs before that block and
 * can throw to the caller.
 */
using System;
using System.IO;
using System.Linq;
using VisioForge.Shared.Helpers;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// VideoCapture LIB control (core part).
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Starts capturing operation.
        /// </summary>
        public void Start()
        {
            // Both flags are set before anything else, so every exit below must reset isStarting.
            // Each early return and the catch block does so.
            isStarted = false;
            isStarting = true;

            // With automatic mode, a local redistributable folder found by ConfigureLocalRedist
            // switches custom redist on and records its path. If none is found, the current
            // settings are kept.
            if (CustomRedist_Auto)
            {
                if (VisioForge.Shared.CustomRedist.ConfigureLocalRedist(out var redistDirectoryPath))
                {
                    VisioForge.Shared.CustomRedist.Enabled = true;
                    CustomRedist_Path = redistDirectoryPath;
                }
            }

            // CustomRedist.Enabled is static, so it may already be true from another instance or
            // an earlier call, not only from the block above. When it is false and the dialog is
            // not disabled, CheckRedists runs instead.
            if (VisioForge.Shared.CustomRedist.Enabled)
            {
                VisioForge.Shared.CustomRedist.ConfigureCustomRedist(CustomRedist_Path);
            }
            else if (!CustomRedist_DisableDialog)
            {
                CheckRedists(true, null);
            }

            // Clears the error flag left over from a previous run before this one begins.
            ErrorHappen = false;

            // Preview modes write no file, so audio recording is forced off. This overwrites the
            // caller's setting, and the setting stays off after the call.
            if (VFVideoCaptureModeHelper.IsPreview(Mode))
            {
                Audio_RecordAudio = false;
            }

            // Separate Capture with a preview mode is only logged. Start still continues.
            if (VFVideoCaptureModeHelper.IsPreview(Mode))
            {
                if (this.SeparateCapture_Enabled)
                {
                    logger?.Error("Separate Capture enabled but Mode set to Preview. To use Separate Capture please use one of Capture modes.");
                }
            }

            try
            {
                logDialog?.ClearLog();

                if (!string.IsNullOrEmpty(Debug_Dir))
                {
                    // Appends a separator and then collapses doubled ones after the first
                    // character, so "C:\logs" and "C:\logs\" both end as "C:\logs\", and a network
                    // folder keeps its leading "\\".
                    Debug_Dir += "\\";
                    Debug_Dir = Debug_Dir.Substring(0, 1) + Debug_Dir.Substring(1).Replace("\\\\", "\\");
                }

                if (parentControl != null)
                {
                    // Integer halving then doubling rounds each dimension down to an even number,
                    // for example 641 becomes 640 and 480 stays 480.
                    int width = parentControl.Width / 2 * 2;
                    int height = parentControl.Height / 2 * 2;

                    // The control's size is changed through Invoke when Start runs off the
                    // control's UI thread, as WinForms requires.
                    if (parentControl.InvokeRequired)
                    {
                        parentControl.Invoke(new Action(() =>
                        {
                            parentControl.Width = width;
                            parentControl.Height = height;
                        }));
                    }
                    else
                    {
                        parentControl.Width = width;
                        parentControl.Height = height;
                    }
                }

                // detect output format type
                if (Output_Format != null)
                {
                    // Each check uses exact GetType equality, so a class derived from one of these
                    // output types matches no branch. In that case SetOutputFormat is not called
                    // and the format stays as it was before.
                    if (Output_Format.GetType() == typeof(VFAVIOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.AVI);
                    }
                    else if (Output_Format.GetType() == typeof(VFMKVv1Output))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.MKV);
                    }
                    else if (Output_Format.GetType() == typeof(VFWMVOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.WMV);
                    }
                    else if (Output_Format.GetType() == typeof(VFDVOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.DV);
                    }
                    else if (Output_Format.GetType() == typeof(VFACMOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.ACM);
                    }
                    else if (Output_Format.GetType() == typeof(VFMP3Output))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.MP3);
                    }
                    else if (Output_Format.GetType() == typeof(VFM4AOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.M4A);
                    }
                    else if (Output_Format.GetType() == typeof(VFWMAOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.WMA);
                    }
                    else if (Output_Format.GetType() == typeof(VFSpeexOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.Speex);
                    }
                    else if (Output_Format.GetType() == typeof(VFDirectCaptureAVIOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.DirectCaptureAVI);
                    }
                    else if (Output_Format.GetType() == typeof(VFDirectCaptureMP4Output))
                    {
                        // A DirectCapture MP4 output whose muxer is neither GDCL nor Monogram also
                        // leaves the format unchanged.
                        if (((VFDirectCaptureMP4Output)Output_Format).Muxer == VFDirectCaptureMP4Muxer.GDCL)
                        {
                            SetOutputFormat(VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL);
                        }
                        else if (((VFDirectCaptureMP4Output)Output_Format).Muxer == VFDirectCaptureMP4Muxer.Monogram)
                        {
                            SetOutputFormat(VFVideoCaptureOutputFormat.DirectCaptureMP4_Monogram);
                        }
                    }
                    else if (Output_Format.GetType() == typeof(VFFLACOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.FLAC);
                    }
                    else if (Output_Format.GetType() == typeof(VFOGGVorbisOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.OggVorbis);
                    }
                    else if (Output_Format.GetType() == typeof(VFCustomOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.Custom);
                    }
                    else if (Output_Format.GetType() == typeof(VFMOVOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.MOV);
                    }
                    else if (Output_Format.GetType() == typeof(VFFFMPEGOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.FFMPEG);
                    }
                    else if (Output_Format.GetType() == typeof(VFDirectCaptureMKVOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.DirectCaptureMKV);
                    }
                    else if (Output_Format.GetType() == typeof(VFDirectCaptureMPEGTSOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.DirectCaptureMPEGTS);
                    }
                    else if (Output_Format.GetType() == typeof(VFWebMOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.WebM);
                    }
                    else if (Output_Format.GetType() == typeof(VFAnimatedGIFOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.AnimatedGIF);
                        // Animated GIF output has no audio track, so audio recording is turned off
                        // here as well as in preview modes.
                        Audio_RecordAudio = false;
                    }
                    else if (Output_Format.GetType() == typeof(VFMP4CUDAOutput))
                    {
                        // The Encryption flag routes both MP4 and MP4 CUDA outputs to the shared
                        // Encrypted format. The MP4 HW branch below has no such check.
                        if (((VFMP4CUDAOutput)Output_Format).Encryption)
                        {
                            SetOutputFormat(VFVideoCaptureOutputFormat.Encrypted);
                        }
                        else
                        {
                            SetOutputFormat(VFVideoCaptureOutputFormat.MP4_CUDA);
                        }
                    }
                    else if (Output_Format.GetType() == typeof(VFMP4Output))
                    {
                        if (((VFMP4Output)Output_Format).Encryption)
                        {
                            SetOutputFormat(VFVideoCaptureOutputFormat.Encrypted);
                        }
                        else
                        {
                            SetOutputFormat(VFVideoCaptureOutputFormat.MP4);
                        }
                    }
                    else if (Output_Format.GetType() == typeof(VFMP4HWOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.MP4_HW);
                    }
                    else if (Output_Format.GetType() == typeof(VFMPEGTSOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.MPEGTS);
                    }
                    else if (Output_Format.GetType() == typeof(VFFFMPEGEXEOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.FFMPEG_EXE);
                    }
                    else if (Output_Format.GetType() == typeof(VFDirectCaptureCustomOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.DirectCaptureCustom);
                    }
                    else if (Output_Format.GetType() == typeof(VFMJPEGOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.MJPEG);
                    }
                    else if (Output_Format.GetType() == typeof(VFOpusOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.Opus);
                    }
                    else if (Output_Format.GetType() == typeof(VFDirectCaptureMOVOutput))
                    {
                        SetOutputFormat(VFVideoCaptureOutputFormat.DirectCaptureMOV);
                    }
                }

                try
                {
                    // A session that is already working is stopped first. An exception from Stop
                    // is logged and does not stop the new start.
                    if (Status == VFVideoCaptureStatus.Work)
                        Stop();
                }
                catch (Exception ex)
                {
                    logger?.Error(ex.Message, ex);
                }

                if (Debug_Mode)
                {
                    // Debug output goes into Debug_Dir, which was normalized above. Settings,
                    // system information, and DirectShow device and filter lists are written
                    // before the graph is built.
                    Settings_Save(Debug_Dir + "\\vidcap_settings.json", Debug_Dir + "\\sdk_info.txt");
                    DebugHelper.WriteSystemInfo(Debug_Dir + "\\sysinfo.txt");
                    DebugHelper.WriteDirectShowInfo(true, true, Debug_Dir + "\\devices.txt", Debug_Dir + "\\filters.txt");
                }

                if (requiredLicense != null)
                {
                    CheckRequiredLicense();
                }

                Debug_EnableUsageTracking = false;

                // A non-empty key that fails ChkStrDate ends the start here. Stop is called and
                // the method returns without throwing, so callers see the failure only through the
                // log and isStarted staying false.
                if (!string.IsNullOrEmpty(licenseKey) && !ChkStrDate(licenseKey))
                {
                    logger?.Error("Subscription is over or incorrect license key.");
                    isStarted = false;
                    isStarting = false;
                    Stop();
                    return;
                }

                // licenseLevel starts at 0 for each run, and only the branches below raise it.
                // Level 1 needs all three key checks to be positive. Level 2 applies only when
                // there is no key, and level 3 only when there is a key but ChkStrEx is not
                // positive.
                licenseLevel = 0;

                bool hasKey = licenseKey.Length > 0;
                bool hasKeyEx = ChkStrEx(licenseKey) > 0;
                bool hasKeyExx = ChkStrExx(licenseKey) > 0;

                // These are the file-capture modes that the format and feature rules below apply
                // to. IPPreview is checked separately in the level 2 rule.
                bool isLicensedCaptureMode =
                    Mode == VFVideoCaptureMode.VideoCapture ||
                    Mode == VFVideoCaptureMode.ScreenCapture ||
                    Mode == VFVideoCaptureMode.IPCapture ||
                    Mode == VFVideoCaptureMode.BDASourceCapture ||
                    Mode == VFVideoCaptureMode.CustomSourceCapture ||
                    Mode == VFVideoCaptureMode.NDICapture;

                if (hasKey && hasKeyEx && hasKeyExx)
                {
                    licenseLevel = 1;
                }
                else if (!hasKey)
                {
                    // Worked example: with no key, Mode VideoCapture and an unencrypted
                    // VFMP4Output, the mapping above gives MP4. That makes professionalFormat and
                    // isLicensedCaptureMode both true, so licenseLevel becomes 2.
                    var format = GetOutputFormat();
                    bool professionalFormat =
                        format == VFVideoCaptureOutputFormat.WMV ||
                        format == VFVideoCaptureOutputFormat.WMA ||
                        format == VFVideoCaptureOutputFormat.OggVorbis ||
                        format == VFVideoCaptureOutputFormat.FLAC ||
                        format == VFVideoCaptureOutputFormat.WebM ||
                        format == VFVideoCaptureOutputFormat.FFMPEG ||
                        format == VFVideoCaptureOutputFormat.Encrypted ||
                        format == VFVideoCaptureOutputFormat.MP4 ||
                        format == VFVideoCaptureOutputFormat.MP4_HW ||
                        format == VFVideoCaptureOutputFormat.MP4_CUDA;

                    if (isLicensedCaptureMode && professionalFormat)
                    {
                        licenseLevel = 2;
                    }
                    else if (Mode == VFVideoCaptureMode.IPPreview ||
                             Mode == VFVideoCaptureMode.IPCapture ||
                             Motion_Detection != null ||
                             customProcessingFilters.Count() > 0 ||
                             Decklink_Output != null ||
                             Virtual_Camera_Output_Enabled ||
                             Face_Tracking != null ||
                             Network_Streaming_Enabled)
                    {
                        licenseLevel = 2;
                    }
                }
                else if (!hasKeyEx)
                {
                    // FFMPEG output with the MPEG1 container is excluded from the level 3 format
                    // rule. It can still reach level 3 through the feature rule that follows.
                    bool ffmpegExempt = false;
                    if (Output_Format?.GetType() == typeof(VFFFMPEGOutput))
                    {
                        ffmpegExempt = ((VFFFMPEGOutput)Output_Format).OutputFormat == FFMPEGOutputFormat.MPEG1;
                    }

                    if (isLicensedCaptureMode)
                    {
                        var format = GetOutputFormat();

                        if ((format == VFVideoCaptureOutputFormat.FFMPEG && !ffmpegExempt) ||
                            format == VFVideoCaptureOutputFormat.Encrypted ||
                            format == VFVideoCaptureOutputFormat.MP4 ||
                            format == VFVideoCaptureOutputFormat.MP4_HW ||
                            format == VFVideoCaptureOutputFormat.MP4_CUDA)
                        {
                            licenseLevel = 3;
                        }
                        else if ((Network_Streaming_Enabled && Network_Streaming_Format != VFNetworkStreamingFormat.WMV) ||
                                 Decklink_Output != null ||
                                 Face_Tracking != null ||
                                 customProcessingFilters.Count() > 0)
                        {
                            licenseLevel = 3;
                        }
                    }
                }

                // The message box appears only for audio modes, and only when a license level was
                // assigned above. Other modes continue without it.
                if (licenseLevel > 0)
                {
                    if (Mode == VFVideoCaptureMode.AudioCapture || Mode == VFVideoCaptureMode.AudioPreview)
                    {
                        MessageBoxHelper.Show(parentControl, "TRIAL version of SDK without restrictions.");
                    }
                }

                // These modes write to a file. Besides the licensed capture modes, this list
                // includes AudioCapture and DecklinkSourceCapture.
                if (Mode == VFVideoCaptureMode.VideoCapture ||
                    Mode == VFVideoCaptureMode.AudioCapture ||
                    Mode == VFVideoCaptureMode.ScreenCapture ||
                    Mode == VFVideoCaptureMode.IPCapture ||
                    Mode == VFVideoCaptureMode.BDASourceCapture ||
                    Mode == VFVideoCaptureMode.CustomSourceCapture ||
                    Mode == VFVideoCaptureMode.DecklinkSourceCapture ||
                    Mode == VFVideoCaptureMode.NDICapture)
                {
                    // An empty file name ends the start with both flags cleared. Unlike the
                    // license failure, Stop is not called.
                    if (string.IsNullOrEmpty(Output_Filename))
                    {
                        logger?.Error("Output file name is empty!");
                        isStarted = false;
                        isStarting = false;
                        return;
                    }

                    // Any existing file at the target path is deleted before the write test, so a
                    // previous recording is lost even if the start fails later.
                    if (File.Exists(Output_Filename))
                    {
                        File.Delete(Output_Filename);
                    }

                    try
                    {
                        // The parent folder is created only for paths containing a backslash. A
                        // bare file name is written to the current working directory.
                        if (Output_Filename.Contains("\\"))
                        {
                            string directory = Path.GetDirectoryName(Output_Filename);
                            if (!string.IsNullOrEmpty(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }
                        }

                        // The write test appends one line to the target path. If creating the
                        // folder or writing fails, the catch below reports that the output file
                        // cannot be created and stops the start.
                        var fileInfo = new FileInfo(Output_Filename);
                        var writer = fileInfo.AppendText();
                        writer.WriteLine("sample text");
                        writer.Close();
                    }
                    catch
                    {
                        logger?.Error(Resources.Resources.Unable_to_create_output_file);
                        isStarted = false;
                        isStarting = false;
                        return;
                    }

                    // The test file is removed again, so capture begins with no file at the output
                    // path.
                    if (File.Exists(Output_Filename))
                    {
                        File.Delete(Output_Filename);
                    }
                }

                // Clear runs before CaptureMain, so the new session is built after the reset.
                Clear();
                CaptureMain();

                // OnStart is raised before the flags change, so handlers still see isStarting true
                // and isStarted false.
                OnStart?.Invoke(this, new EventArgs());

                isStarted = true;
                isStarting = false;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is logged by message only. isStarted remains
                // false because it was set false at the start and becomes true only at the very
                // end.
                isStarting = false;
                logger?.Error(ex.Message);
            }
        }
    }
}
