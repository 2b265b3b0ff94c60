/*
 * Works out which product edition the current capture settings need, and lets callers start
 * capture on a background task. CheckRequiredLicense reads the mode, output format, streaming,
 * effects and detector settings, collects one reason line per paid feature, and passes the
 * resulting level and text to the requiredLicense subscriber. StartAsync shares the asyncMode,
 * isStarting, isStarted and logger fields with the rest of the class. It refuses to launch Start a
 * second time while a start is running or capture is already active.
 */
using System;
using System.Threading.Tasks;
using VisioForge.MediaFramework.DXVideoEffects;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        #region Check license

        /// <summary>
        /// Works out the lowest edition the current settings need and raises requiredLicense with that
        /// level and the reasons. Settings can only raise the level, never lower it.
        /// </summary>
        private void CheckRequiredLicense()
        {
            // With nothing attached to requiredLicense nothing is evaluated, since the result has no
            // receiver.
            if (this.requiredLicense == null)
                return;

            // empty accumulates one reason line per feature. flag records a Premium need and flag2
            // a Professional need. Every line added below also sets one of the two flags.
            string empty = string.Empty;
            bool flag = false;
            bool flag2 = false;

            // The output format counts only in these capture modes, so a preview mode with MP4
            // output set adds no MP4 reason. DecklinkSourceCapture is included here, but IPPreview
            // is not.
            if (this.Mode == VFVideoCaptureMode.VideoCapture
                || this.Mode == VFVideoCaptureMode.ScreenCapture
                || this.Mode == VFVideoCaptureMode.BDACapture
                || this.Mode == VFVideoCaptureMode.CustomCapture
                || this.Mode == VFVideoCaptureMode.IPCapture
                || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture)
            {
                // Formats without a case leave empty and both flags unchanged, so on their own
                // they need only Standard.
                switch (this.GetOutputFormat())
                {
                    case VFVideoCaptureOutputFormat.DV:
                        empty = empty + "DV output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.Custom:
                        empty = empty + "Custom output require PREMIUM edition." + Environment.NewLine;
                        flag = true;
                        break;
                    case VFVideoCaptureOutputFormat.DirectCaptureDV:
                        empty = empty + "DirectCapture DV output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.DirectCaptureMPEG:
                        empty = empty + "DirectCapture MPEG output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.DirectCaptureAVI:
                        empty = empty + "DirectCapture AVI output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.DirectCaptureMKV:
                        empty = empty + "DirectCapture MKV output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.FFMPEG_FLV:
                        empty = empty + "FFMPEG DLL FLV output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.WebM:
                        empty = empty + "WebM output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL:
                        empty = empty + "DirectCapture MP4 GDCL output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.DirectCaptureMP4_Monogram:
                        empty = empty + "DirectCapture MP4 Monogram output require PROFESSIONAL edition." + Environment.NewLine;
                        flag2 = true;
                        break;
                    case VFVideoCaptureOutputFormat.DirectCaptureCustom:
                        empty = empty + "DirectCapture custom output require PREMIUM edition." + Environment.NewLine;
                        flag = true;
                        break;
                    case VFVideoCaptureOutputFormat.MP4_CUDA:
                        empty = empty + "MP4 CUDA output require PREMIUM edition." + Environment.NewLine;
                        flag = true;
                        break;
                    case VFVideoCaptureOutputFormat.MP4v8v10:
                    case VFVideoCaptureOutputFormat.MP4v11:
                        empty = empty + "MP4 output require PREMIUM edition." + Environment.NewLine;
                        flag = true;
                        break;
                    case VFVideoCaptureOutputFormat.Encrypted:
                        empty = empty + "Encrypted output require PREMIUM edition." + Environment.NewLine;
                        flag = true;
                        break;
                    case VFVideoCaptureOutputFormat.FFMPEG_EXE:
                        empty = empty + "FFMPEG EXE output require PREMIUM edition." + Environment.NewLine;
                        flag = true;
                        break;
                }
            }

            // IPCapture also passes the mode test above, so one call can add both an output-format
            // reason and this IP reason.
            if (this.Mode == VFVideoCaptureMode.IPCapture || this.Mode == VFVideoCaptureMode.IPPreview)
            {
                empty = empty + "IP preview / IP capture require PROFESSIONAL edition." + Environment.NewLine;
                flag2 = true;
            }

            if (this.Motion_Detection != null)
            {
                empty = empty + "Motion detection require PROFESSIONAL edition." + Environment.NewLine;
                flag2 = true;
            }

            // Streaming counts only when enabled. The WMV format asks for Professional, and every
            // other format asks for Premium.
            if (this.Network_Streaming_Enabled)
            {
                if (this.Network_Streaming_Format == VFNetworkStreamingFormat.WMV)
                {
                    empty = empty + "Network streaming require PROFESSIONAL edition." + Environment.NewLine;
                    flag2 = true;
                }
                else
                {
                    empty = empty + "Network streaming require PREMIUM edition." + Environment.NewLine;
                    flag = true;
                }
            }

            if (this.Virtual_Camera_Output_Enabled)
            {
                empty = empty + "Virtual camera output require PROFESSIONAL edition." + Environment.NewLine;
                flag2 = true;
            }

            if (this.Face_Tracking != null)
            {
                empty = empty + "Face tracking require PREMIUM edition." + Environment.NewLine;
                flag = true;
            }

            // This appends the text and the newline in two steps, which gives the same result as
            // the single concatenation used elsewhere.
            if (this.Decklink_Output != null)
            {
                empty += "Decklink output require PREMIUM edition.";
                empty += Environment.NewLine;
                flag = true;
            }

            // A null list or an empty list adds nothing. Only one or more GPU effects raise the
            // level.
            if (this.GPU_Effects != null && this.GPU_Effects.Count > 0)
            {
                empty = empty + "GPU effects require PREMIUM edition." + Environment.NewLine;
                flag = true;
            }

            // Premium is tested first, so it wins when both flags are set, but the message still
            // lists every reason collected. For example, DV output plus face tracking gives level
            // Premium, and the text lists both the DV line and the face tracking line.
            LicenseLevel level1;
            string str;
            if (flag)
            {
                str = "PREMIUM edition required." + Environment.NewLine + empty;
                level1 = LicenseLevel.Premium;
            }
            else if (flag2)
            {
                str = "PROFESSIONAL edition required." + Environment.NewLine + empty;
                level1 = LicenseLevel.Professional;
            }
            else
            {
                // This branch runs only when neither flag is set, and every append also sets a
                // flag, so there are no reason lines to add here.
                str = "STANDARD edition required.";
                level1 = LicenseLevel.Standard;
            }

            // The handler runs synchronously on the caller's thread with this instance as the
            // sender.
            this.requiredLicense((object)this, new LicenseEventArgs(level1, str));
        }

        #endregion

        public Task StartAsync()
        {
            // asyncMode is set before the guard, so it stays true even when this call is refused.
            this.asyncMode = true;
            // Either a start that is still in progress or a capture that is already running blocks
            // a second launch.
            if (this.isStarting || this.isStarted)
            {
                // If logger is null, the refusal goes unlogged.
                ILogger log = this.logger;
                if (log != null)
                    log.Error("Unable to start. Already starting on start in progress.");
                // A refusal returns an already completed task instead of a faulted one, so
                // awaiting callers see no exception and must check the state themselves.
                return Task.FromResult<object>(null);
            }

            // Start runs on a thread-pool thread, and any exception it throws is carried by the
            // returned task rather than raised here.
            return Task.Run(new Action(this.Start));
        }
    }
}
