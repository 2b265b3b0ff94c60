/*
 * Adds an IP camera source filter to a DirectShow filter graph and hands back its output pins and
 * the video size and frame rate, with one routine for each backend: VLC, the NDI SDK source and
 * the NDI DirectShow filter. Each routine checks the settings, turns a null login or password into
 * an empty string and, when both are non-blank and the URL has no "@", writes them into the URL
 * after "//". These changes are written back into the caller's settings object. Only the VLC path
 * can first turn an ONVIF device address into a stream URL through ONVIFUpdate. Failures and
 * caught exceptions are logged through logger, and the routine returns false.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.Helpers;
    using VisioForge.Shared;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using VisioForge.Types.Sources;

    public partial class VideoCaptureCore
    {
        /// <summary>
        /// All out values start as null or zero, so every early return leaves them defined.
        /// vlcSource is assigned before Init runs, so after a later failure it can still hold the
        /// created filter while the method returns false.
        /// </summary>
        private bool AddIPCameraSourceVLC(IPCameraSourceSettings settings, IFilterGraph2 filterGraph, out DSVLCSource vlcSource, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight, out double videoFrameRate)
        {
            videoPin = null;
            audioOutputPin = null;
            vlcSource = null;
            videoWidth = 0;
            videoHeight = 0;
            videoFrameRate = 0;

            if (settings == null)
            {
                logger?.Error("IP_Camera_Source is null! Please configure IP capture settings!");
                return false;
            }

            if (string.IsNullOrEmpty(settings.URL))
            {
                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);
                return false;
            }

            // ONVIFUpdate replaces settings.URL with the camera's stream URL, so the empty-URL
            // check above applied to the device address. It runs before credentials are embedded,
            // so they go into the resolved URL.
            if (settings.ONVIF_Source)
            {
                if (!ONVIFUpdate(ref settings))
                {
                    return false;
                }
            }

            // Empty strings here let the Trim calls below run without a null check. The change
            // stays on the caller's settings object.
            if (settings.Login == null)
            {
                settings.Login = string.Empty;
            }

            if (settings.Password == null)
            {
                settings.Password = string.Empty;
            }

            if (!string.IsNullOrEmpty(settings.Login.Trim()) && !string.IsNullOrEmpty(settings.Password.Trim()) && !settings.URL.Contains("@"))
            {
                var pos = settings.URL.IndexOf("//", StringComparison.Ordinal) + 2;
                settings.URL = settings.URL.Insert(pos, $"{settings.Login.Trim()}:{settings.Password.Trim()}@").Trim();
            }

            try
            {
                vlcSource =
                    new DSVLCSource(logger)
                        {
                            Username = settings.Login,
                            Password = settings.Password,
                            AudioCapture = settings.AudioCapture
                        };
                vlcSource.SetSourceURI(settings.URL);
                vlcSource.CustomFramerate = settings.FrameRate;
                // The custom frame rate is passed on as given. IndependentGraph is set only when
                // FrameRate is above zero, so a zero or negative rate leaves it off.
                vlcSource.IndependentGraph = settings.FrameRate > 0;

                vlcSource.ForceFrameInstanceID = settings.ForcedFramerate_InstanceID;
                vlcSource.CustomLatency = settings.VLC_Latency;
                vlcSource.CustomZeroClockJitterEnabled = settings.VLC_ZeroClockJitterEnabled;
                vlcSource.CustomParameters = settings.VLC_CustomParameters;
                // Success needs Init, then InitIntf, then Apply(true, ...), in that order. The &&
                // stops Apply from running if InitIntf fails. An Init failure is logged as a
                // missing VLC redistributable, while a later failure is logged as a bad stream
                // URL.
                if (vlcSource.Init(filterGraph))
                {
                    if (vlcSource.InitIntf() && vlcSource.Apply(true, filterGraph))
                    {
                        videoPin = vlcSource.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

                        if (settings.AudioCapture)
                        {
                            // This pin is looked up only when audio capture was asked for, so with
                            // AudioCapture off audioOutputPin stays null.
                            audioOutputPin = vlcSource.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
                            if (audioOutputPin != null)
                            {
                                VFEnumMediaType audioMediaType = new VFEnumMediaType(audioOutputPin);

                                // A pin whose media types enumerate to zero is released and
                                // replaced by null. The caller then sees no audio rather than a
                                // pin offering no formats. Clear runs whether or not the pin is
                                // kept.
                                if (audioMediaType.Count == 0)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(audioOutputPin);
                                    audioOutputPin = null;
                                }

                                audioMediaType.Clear();
                            }
                        }

                        // Width, height and frame rate are read from the video pin's format after
                        // Apply has run, and they fill the out values returned with true.
                        PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);

                        return true;
                    }
                    else
                    {
                        logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                    }
                }
                else
                {
                    string msg = "Unable to add VLC source filter. " +
                                 "Please install VLC x86 (" + VisioForge.Shared.RedistLinks.VLCX86 + ") or x64 (" + VisioForge.Shared.RedistLinks.VLCX64 + ") redist, depending from your app target architecture.";

                    logger?.Error(msg);
                }

                return false;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. Control falls through to return false, and
                // any out value already set, such as vlcSource, keeps its value.
                logger?.Error("Unable to open IP camera stream (VLC) for a some reasons: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Both login and password must be non-empty. Unlike the callers' checks, this one does not
        /// trim, so whitespace-only values pass. On success only settings.URL changes.
        /// </summary>
        private bool ONVIFUpdate(ref IPCameraSourceSettings settings)
        {
            if (string.IsNullOrEmpty(settings.Login) || string.IsNullOrEmpty(settings.Password))
            {
                logger?.Error("You should specify user name and password to access ONVIF camera.");

                return false;
            }

            ONVIFControl onvif = new ONVIFControl(logger);

            // The current URL is passed as the device address, along with the credentials, a null
            // fourth argument and port 554. If the connect fails, only Dispose is called, since no
            // session was opened.
            if (!onvif.Connect(settings.URL, settings.Login, settings.Password, null, 554))
            {
                onvif.Dispose();
                onvif = null;

                logger?.Error("Unable to connect to ONVIF camera.");

                return false;
            }

            onvif.GetDeviceInformation();

            // With no profile name, the URL of profile index 0 is used. Otherwise the named
            // profile is looked up.
            if (string.IsNullOrEmpty(settings.ONVIF_SourceProfile))
            {
                settings.URL = onvif.GetVideoURL(0);
            }
            else
            {
                settings.URL = onvif.GetVideoURL(settings.ONVIF_SourceProfile);
            }

            // At this point settings.URL has already been overwritten with the empty result. The
            // session is closed and disposed before returning false.
            if (string.IsNullOrEmpty(settings.URL))
            {
                logger?.Error("Unable to get ONVIF camera video URL.");

                onvif.Disconnect();
                onvif.Dispose();
                onvif = null;

                return false;
            }

            // On success the ONVIF connection is also closed and disposed. It is needed only to
            // fetch the URL, not during streaming.
            onvif.Disconnect();
            onvif.Dispose();
            onvif = null;

            return true;
        }

        /// <summary>
        /// Does the same validation and credential embedding as the VLC path, but has no ONVIF
        /// step. After Init the pins are fetched straight from the source, with no InitIntf or
        /// Apply stage. source is set before Init, so it stays set if Init fails.
        /// </summary>
        private bool AddIPCameraSourceNDISDK(IPCameraSourceSettings settings, IFilterGraph2 filterGraph, out DSNDISource source, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight, out double videoFrameRate)
        {
            source = null;
            videoPin = null;
            audioOutputPin = null;
            videoWidth = 0;
            videoHeight = 0;
            videoFrameRate = 0;

            if (settings == null)
            {
                logger?.Error("IP_Camera_Source is null! Please configure IP capture settings!");

                return false;
            }

            #region Check URL

            if (string.IsNullOrEmpty(settings.URL))
            {
                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);

                return false;
            }
            #endregion

            if (settings.Login == null) { settings.Login = string.Empty; }
            if (settings.Password == null) { settings.Password = string.Empty; }

            if (!string.IsNullOrEmpty(settings.Login.Trim()) && !string.IsNullOrEmpty(settings.Password.Trim()) && !settings.URL.Contains("@"))
            {
                var pos = settings.URL.IndexOf("//", System.StringComparison.Ordinal) + 2;
                settings.URL = settings.URL.Insert(pos, $"{settings.Login.Trim()}:{settings.Password.Trim()}@").Trim();
            }

            try
            {
                DSNDISource dsNDISource =
                    new DSNDISource(logger)
                        {
                            Username = settings.Login
                        };
                dsNDISource.Password = settings.Password;
                dsNDISource.AudioCapture = settings.AudioCapture;
                dsNDISource.SetSourceURI(settings.URL);
                source = dsNDISource;

                // Only Init's result decides success here. A failure is logged as a bad stream
                // URL, not as a missing component.
                if (source.Init(filterGraph))
                {
                    videoPin = source.GetVideoPin();

                    if (settings.AudioCapture)
                    {
                        // The same pruning as in the VLC path applies. An audio pin with no media
                        // types is released and replaced by null.
                        audioOutputPin = source.GetAudioPin();
                        if (audioOutputPin != null)
                        {
                            VFEnumMediaType audioMediaType = new VFEnumMediaType(audioOutputPin);

                            if (audioMediaType.Count == 0)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(audioOutputPin);
                                audioOutputPin = null;
                            }

                            audioMediaType.Clear();
                        }
                    }

                    // The video size and frame rate come from the pin returned by GetVideoPin.
                    PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);

                    return true;
                }
                else
                {
                    logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");

                    return false;
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged, then control falls through to the final return
                // false. source may already hold the created filter.
                logger?.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Adds an NDI DirectShow filter source. Only a video pin is looked up here, so audioOutputPin is
        /// always null, even when AudioCapture is set.
        /// </summary>
        private bool AddIPCameraSourceNDIDS(IPCameraSourceSettings settings, IFilterGraph2 filterGraph, out DSNDISourceFilter source, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight, out double videoFrameRate)
        {
            source = null;
            videoPin = null;
            audioOutputPin = null;
            videoWidth = 0;
            videoHeight = 0;
            videoFrameRate = 0;

            if (settings == null)
            {
                logger?.Error("IP_Camera_Source is null! Please configure IP capture settings!");

                return false;
            }

            #region Check URL

            if (string.IsNullOrEmpty(settings.URL))
            {
                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);

                return false;
            }
            #endregion

            if (settings.Login == null) { settings.Login = string.Empty; }
            if (settings.Password == null) { settings.Password = string.Empty; }

            if (!string.IsNullOrEmpty(settings.Login.Trim()) && !string.IsNullOrEmpty(settings.Password.Trim()) && !settings.URL.Contains("@"))
            {
                var pos = settings.URL.IndexOf("//", System.StringComparison.Ordinal) + 2;
                // string.Concat builds the same "login:password@" insertion as the interpolated
                // strings in the other two routines.
                settings.URL = settings.URL.Insert(pos, string.Concat(settings.Login.Trim(), ":", settings.Password.Trim(), "@")).Trim();
            }

            try
            {
                DSNDISourceFilter dsNDISource =
                    new DSNDISourceFilter(logger)
                        {
                            Username = settings.Login,
                            Password = settings.Password
                        };
                dsNDISource.SetSourceURI(settings.URL);

                source = dsNDISource;

                // Only Init's result decides the return value. Apply is then called before the
                // video pin is looked up, and no InitIntf stage runs on this path.
                if (source.Init(filterGraph))
                {
                    source.Apply(filterGraph);
                    // GetFreePinByMediaType is reached through the DSSimpleBaseFilter type, and
                    // only the video output is asked for.
                    videoPin = ((DSSimpleBaseFilter)source).GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                    PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);

                    return true;
                }
                else
                {
                    logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");

                    return false;
                }
            }
            catch (Exception ex)
            {
                // As in the other routines, only the exception message is logged before returning
                // false. The out values stay as they were when the exception was thrown.
                logger?.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
            }

            return false;
        }
    }
}
