/*
 * Builds DirectShow source branches for network cameras and for a Decklink device inside an
 * existing filter graph. The WMV path creates a network source, initializes and applies it, takes
 * its free output pins, and routes video through a Color Space Converter whose output pin replaces
 * the raw one. The FFMPEG path validates the settings, can refresh them through ONVIF, and puts
 * the login into the URL. It then configures, initializes and applies the source and collects its
 * pins, dropping an audio pin that offers no media types. Both IP paths report through out
 * parameters that are reset first, while the Decklink path writes its results into class fields.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types.Sources;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Returns nothing, so callers tell success from the pins: a non-null videoPin, or a
        /// non-null audioOutputPin when audio capture is on. All outputs are reset first, so every early
        /// return leaves nulls and zeros.
        /// </summary>
        private void AddIPCameraSourceWMV(IPCameraSourceSettings settings, IFilterGraph2 filterGraph, out DSNetworkSourceWMV source, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight, out double videoFrameRate, out DSCatFilter colorConv)
        {
            source = null;
            videoPin = null;
            audioOutputPin = null;
            videoWidth = 0;
            videoHeight = 0;
            videoFrameRate = 0;
            colorConv = null;

            if (settings == null)
            {
                logger?.Error("IP_Camera_Source is null! Please configure IP capture settings!");
                return;
            }

            if (string.IsNullOrEmpty(settings.URL))
            {
                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);
                return;
            }

            // The out parameter keeps this instance even when Init or pin lookup fails below, so
            // the caller can still see a created source.
            source = new DSNetworkSourceWMV(logger) { SourceType = settings.Type, URL = settings.URL };

            source.ApplyDebugSettings(false);
            source.DebugEnabled = settings.Debug_Enabled;
            source.DebugFilename = settings.Debug_Filename;

            if (source.Init(filterGraph))
            {
                source.Apply(true, filterGraph);

                // Pins are requested only after Init and Apply. Audio is looked up only when
                // AudioCapture is on, so otherwise audioOutputPin stays null.
                videoPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

                if (settings.AudioCapture)
                {
                    audioOutputPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
                }

                if (videoPin != null)
                {
                    // Width, height and frame rate come from the raw source pin, before any colour
                    // conversion.
                    PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);

                    colorConv = new DSCatFilter(logger) { Name = "Color Space Converter", FilterCategory = FilterCategory.LegacyAmFilterCategory };

                    colorConv.Init(filterGraph);

                    // A return of 0 counts as a successful connection. The raw pin is then
                    // released, and the caller receives the converter's output pin in its place.
                    if (colorConv.ConnectIn(filterGraph, videoPin, false, false, null) == 0)
                    {
                        Marshal.ReleaseComObject(videoPin);
                        videoPin = null;
                        colorConv.GetOut(out videoPin);
                    }
                    else
                    {
                        // The raw pin is released and cleared, so callers see no video pin.
                        logger?.Error(Resources.Resources.Unable_to_connect_IP_camera_output_video_pin_to_Color_Space_filter__Please_contact_support);
                        Marshal.ReleaseComObject(videoPin);
                        videoPin = null;
                        return;
                    }

                    // Any video pin ends the method here, whether or not the requested audio pin
                    // was found.
                    return; // must exit, success!
                }

                // This is the audio-only success path: there is no video pin, but the requested
                // audio pin exists, so no error is logged.
                if (settings.AudioCapture && audioOutputPin != null)
                {
                    return;
                }
            }

            // Reached when Init fails, or when neither a video pin nor a requested audio pin was
            // obtained.
            logger?.Error(Resources.Resources.Unable_to_add_IP_capture_source_filter);
        }

        private bool AddIPCameraSourceFFMPEG(IPCameraSourceSettings settings, IFilterGraph2 filterGraph, out DSNetworkSourceFFMPEG source, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight, out double videoFrameRate)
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

            if (string.IsNullOrEmpty(settings.URL))
            {
                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);
                return false;
            }

            // ONVIFUpdate receives the settings by ref. If it fails, the method returns before any
            // filter is created.
            if (settings.ONVIF_Source && !ONVIFUpdate(ref settings))
            {
                return false;
            }

            // Null credentials are replaced by empty strings so the Trim calls below cannot throw
            // on them.
            if (settings.Login == null)
            {
                settings.Login = string.Empty;
            }

            if (settings.Password == null)
            {
                settings.Password = string.Empty;
            }

            if (!string.IsNullOrEmpty(settings.Login.Trim()) && !string.IsNullOrEmpty(settings.Password.Trim()) && !settings.URL.Contains("@")) // add user/password to URL
            {
                // find /
                int pos = settings.URL.IndexOf("//", StringComparison.Ordinal) + 2;

                settings.URL = settings.URL.Insert(pos, settings.Login.Trim() + ":" + settings.Password.Trim() + "@").Trim();
            }

            try
            {
                source = new DSNetworkSourceFFMPEG(logger)
                {
                    Username = settings.Login,
                    Password = settings.Password,
                    AudioCapture = settings.AudioCapture
                };

                source.URL = settings.URL;

                source.ForcedFramerate = settings.ForcedFramerate;
                // A forced frame rate above zero also turns on the independent graph. A value of
                // zero or below leaves it off.
                source.IndependentGraph = settings.ForcedFramerate > 0;

                source.UseGraphClock = settings.UseGraphClock;

                // Both Init and InitIntf must succeed, and either failure logs the same message.
                if (source.Init(filterGraph))
                {
                    if (source.InitIntf())
                    {
                        source.Apply(true, filterGraph);

                        videoPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

                        if (settings.AudioCapture)
                        {
                            audioOutputPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
                            if (audioOutputPin != null)
                            {
                                // An audio pin that lists no media types is released and cleared.
                                // Audio is then treated as absent while the call still succeeds.
                                var mediaTypes = new VFEnumMediaType(audioOutputPin); 
                                if (mediaTypes.Count == 0)
                                {
                                    Marshal.ReleaseComObject(audioOutputPin);
                                    audioOutputPin = null;
                                }

                                mediaTypes.Clear();
                            }
                        }

                        // The video dimensions and frame rate are filled from whatever pin lookup
                        // returned, then true is returned.
                        PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);

                        return true; // must exit, success!
                    }
                    else
                    {
                        logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                        return false;
                    }
                }

                logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions become a false result, although source may already hold the created
                // instance.
                logger?.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
            }

            return false;
        }

        private bool AddDecklinkCaptureSource()
        {
            // Unlike the IP paths, this method takes no arguments: it reads filterGraph and
            // mediaDevices from fields and writes its pins and input format into fields.
            if (Decklink_Source == null)
            {
                logger?.Error("Decklink_Source is null! You must set properties to use Decklink source.");
                return false;
            }

            decklinkSource = new DSDecklinkSource(logger)
            {
                Name = Decklink_Source.Name,
                VideoFormat = Decklink_Source.VideoFormat
            };

            // The handler is subscribed before Init, so any OnFilterAdded events raised during
            // Init reach filterAddedHandler.
            decklinkSource.OnFilterAdded += filterAddedHandler;

            if (decklinkSource.Init(filterGraph, mediaDevices, false))
            {
                // These fields are copied only after Init succeeds. On failure they keep their
                // previous values, while decklinkSource still holds the new instance.
                videoPin = decklinkSource.dsVideoOutputPin;
                audioOutputPin = decklinkSource.dsAudioOutputPin;
                inputVideoFrameRate = decklinkSource.VideoInFrameRate;
                inputVideoWidth = decklinkSource.VideoInWidth;
                inputVideoHeight = decklinkSource.VideoInHeight;

                return true;
            }

            logger?.Error("Unable to add DeckLink source filter.");
            return false;
        }
    }
}
