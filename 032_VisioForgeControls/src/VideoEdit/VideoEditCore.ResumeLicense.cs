/*
 * Manages the DirectShow codec and filter name lists, resuming, preview refresh, license data and
 * start-up for the video edit core, with each public method catching and logging its own errors
 * through coreLogger where it has a try block. RefreshLists re-enumerates DirectShow device
 * categories into device arrays and into filtered, sorted name lists. Resume and
 * Video_Renderer_Update act on the running graph and writers, and their Async variants only
 * schedule them on a task. CheckRequiredLicense works out the edition the current settings need
 * and reports it through c1wDpARRB.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.DXVideoEffects;
    using DirectShowLib;
    using Serilog;
    using VisioForge.Tools;
    using VisioForge.Types;

    using LicenseLevel = VisioForge.Types.LicenseLevel;

    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Methods

        /// <summary>
        /// Rebuilds only the groups asked for, so passing false for both does nothing. Device
        /// arrays keep every entry, while the name lists drop some names and are sorted, so an
        /// index in a name list does not match the same index in its device array.
        /// </summary>
        [Localizable(false)]
        public void RefreshLists(bool codecs, bool filters)
        {
            // An exception here is logged and not rethrown, so the lists may be left cleared or
            // only partly filled.
            try
            {
                if (codecs)
                {
                    this.audioCodecNames.Clear();
                    this.videoCodecNames.Clear();

                    this.audioCompressorDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioCompressorCategory, true);
                    this.videoCompressorDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory, true);

                    for (int i = 0; i < this.audioCompressorDevices.Length; i++)
                    {
                        // The match is ordinal and case-sensitive, so only the exact text "[no
                        // name]" anywhere in the name excludes a device.
                        if (this.audioCompressorDevices[i].FriendlyName.IndexOf("[no name]", StringComparison.Ordinal) != -1)
                        {
                            continue;
                        }

                        // Any compressor whose name contains "DMO" in that exact case is left out
                        // of the codec names.
                        if (this.audioCompressorDevices[i].FriendlyName.IndexOf("DMO", StringComparison.Ordinal) != -1)
                        {
                            continue;
                        }

                        this.audioCodecNames.Add(this.audioCompressorDevices[i].FriendlyName);
                    }

                    this.audioCodecNames.Sort();

                    for (int i = 0; i < this.videoCompressorDevices.Length; i++)
                    {
                        if (this.videoCompressorDevices[i].FriendlyName.IndexOf("[no name]", StringComparison.Ordinal) != -1)
                        {
                            continue;
                        }

                        if (this.videoCompressorDevices[i].FriendlyName.IndexOf("DMO", StringComparison.Ordinal) != -1)
                        {
                            continue;
                        }

                        this.videoCodecNames.Add(this.videoCompressorDevices[i].FriendlyName);
                    }

                    this.videoCodecNames.Sort();
                }

                if (filters)
                {
                    // The legacy filter list only skips "[no name]" entries; names containing
                    // "DMO" are kept here, unlike the codec lists.
                    this.legacyFilterNames.Clear();

                    this.legacyFilters = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);

                    for (int i = 0; i < this.legacyFilters.Length; i++)
                    {
                        if (this.legacyFilters[i].FriendlyName.IndexOf("[no name]", StringComparison.Ordinal) != -1)
                        {
                            continue;
                        }

                        this.legacyFilterNames.Add(this.legacyFilters[i].FriendlyName);
                    }

                    this.legacyFilterNames.Sort();
                }
            }
            catch (Exception ex)
            {
                this.coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// The work is scheduled with Task.Factory.StartNew, so an exception thrown by Resume ends
        /// up in the returned task.
        /// </summary>
        public Task ResumeAsync()
        {
            return Task.Factory.StartNew(this.Resume);
        }

        /// <summary>
        /// Resume video playback.
        /// </summary>
        public void Resume()
        {
            // Each writer is resumed in its own try block, so a failure in the first one is logged
            // and the second one and the graph are still resumed.
            try
            {
                if (this.ffmpegExeWriter != null)
                {
                    this.ffmpegExeWriter.Resume();
                }
            }
            catch (Exception ex)
            {
                this.coreLogger?.Error(ex.Message, ex);
            }

            try
            {
                if (this.ffmpegPipeWriter != null)
                {
                    this.ffmpegPipeWriter.Resume();
                }
            }
            catch (Exception ex)
            {
                this.coreLogger?.Error(ex.Message, ex);
            }

            // This call is outside any try block, so an exception from running the graph reaches
            // the caller. When dsMediaControl is null nothing happens.
            this.dsMediaControl?.Run();
        }

        public Task Video_Renderer_UpdateAsync()
        {
            return Task.Factory.StartNew(this.Video_Renderer_Update);
        }

        /// <summary>
        /// Update internal renderer.
        /// Used for change size or position.
        /// </summary>
        public void Video_Renderer_Update()
        {
            try
            {
                // The preview is refreshed only while processing is running. Outside Work this
                // method does nothing.
                if (this.Status == VFVideoEditStatus.Work)
                {
                    // Screen parameters are filled before dsMainScreen is updated with the graph.
                    // An error from either step is logged and swallowed.
                    this.ScreenParametersFill();
                    this.dsMainScreen?.Update(this.dsGraph);
                }
            }
            catch (Exception ex)
            {
                this.coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the license key. Used for registered version.
        /// </summary>
        /// <param name="licenseKey">
        /// License key.
        /// </param>
        /// <param name="username">
        /// User name.
        /// </param>
        /// <param name="email">
        /// User e-mail.
        /// </param>
        public void SetLicenseKey(string licenseKey, string username, string email)
        {
            // The three values are only stored here and are not checked. Calling this again
            // replaces all three.
            this.Y9HKh0efA0 = licenseKey;
            this.FneK7eGDUV = username;
            this.IKpKUsBcAu = email;
        }

        /// <summary>
        /// Returns at once when no handler is attached, so no message is built. Otherwise the
        /// handler is always invoked, even when Standard is enough.
        /// </summary>
        private void CheckRequiredLicense()
        {
            if (this.c1wDpARRB == null)
            {
                return;
            }

            string message = string.Empty;
            string prof = string.Empty;

            bool reqPrem = false, reqProf = false;

            LicenseLevel licenseLevel = LicenseLevel.Standard;

            // The output format only counts in Convert mode. In other modes only the feature
            // checks below affect the result.
            if (Mode == VFVideoEditMode.Convert)
            {
                VFVideoEditOutputFormat outputFormat = this.GetOutputFormat();

                switch (outputFormat)
                {
                    case VFVideoEditOutputFormat.DV:
                        message += "DV output require PROFESSIONAL edition." + Environment.NewLine;
                        reqProf = true;
                        break;
                    case VFVideoEditOutputFormat.CUSTOM:
                        message += "Custom output require PROFESSIONAL edition." + Environment.NewLine;
                        reqProf = true;
                        break;
                    case VFVideoEditOutputFormat.FFMPEG:
                        message += "FFMPEG output require PROFESSIONAL edition." + Environment.NewLine;
                        reqProf = true;
                        break;
                    case VFVideoEditOutputFormat.WEBM:
                        message += "WebM output require PROFESSIONAL edition." + Environment.NewLine;
                        reqProf = true;
                        break;
                    case VFVideoEditOutputFormat.MP4_CUDA:
                        message += "MP4 CUDA output require PREMIUM edition." + Environment.NewLine;
                        reqPrem = true;
                        break;
                    case VFVideoEditOutputFormat.MP4:
                        message += "MP4 output require PREMIUM edition." + Environment.NewLine;
                        reqPrem = true;
                        break;
                    case VFVideoEditOutputFormat.MP4V:
                        message += "MP4 output require PREMIUM edition." + Environment.NewLine;
                        reqPrem = true;
                        break;
                    case VFVideoEditOutputFormat.ENCRYPTED_MP4:
                        message += "Encrypted output require PREMIUM edition." + Environment.NewLine;
                        reqPrem = true;
                        break;
                }
            }

            if (this.Motion_Detection != null)
            {
                message += "Motion detection require PROFESSIONAL edition." + Environment.NewLine;
                reqProf = true;
            }

            if (this.Network_Streaming_Enabled)
            {
                message += "Network streaming require PROFESSIONAL edition." + Environment.NewLine;
                reqProf = true;
            }

            if (Virtual_Camera_Output_Enabled)
            {
                message += "Virtual camera output require PROFESSIONAL edition." + Environment.NewLine;
                reqProf = true;
            }

            if (this.Decklink_Output != null)
            {
                message += "Decklink output require PREMIUM edition." + Environment.NewLine;
                reqPrem = true;
            }

            if (tXvKaGk7fT.EnabledEffectsCount > 0)
            {
                message += "GPU effects require PREMIUM edition." + Environment.NewLine;
                reqPrem = true;
            }

            // Premium takes priority over Professional. For example, MP4 output together with
            // motion detection sets both flags, so the level is Premium and the message is
            // "PREMIUM edition required." followed by the MP4 line and then the motion detection
            // line.
            if (reqPrem)
            {
                licenseLevel = LicenseLevel.Premium;
                prof = "PREMIUM edition required." + Environment.NewLine;
            }
            else if (reqProf)
            {
                licenseLevel = LicenseLevel.Professional;
                prof = "PROFESSIONAL edition required." + Environment.NewLine;
            }
            else
            {
                // Every feature line above also sets a flag, so in this branch the message is
                // empty and the handler receives just "STANDARD edition required."
                prof = "STANDARD edition required.";
            }

            // The heading line comes first and the per-feature lines follow in the order they were
            // checked.
            message = prof + message;
            this.c1wDpARRB.Invoke(this, new LicenseEventArgs(licenseLevel, message));
        }

        #endregion

        public Task StartAsync()
        {
            // The flag is set before the guard, so it stays set even when the start is refused.
            this.startedAsync = true;

            // If a start is in progress or the core is already running, the refusal is logged and
            // an already completed task with a null result is returned. Start is not called.
            if (this.startInProgress || this.isRunning)
            {
                this.coreLogger?.Error("Unable to start. Already starting on start in progress.");
                return Task.FromResult<object>(null);
            }

            // Start runs on the thread pool through Task.Run, and its exceptions are carried by
            // the returned task.
            return Task.Run(() => this.Start());
        }
    }
}
