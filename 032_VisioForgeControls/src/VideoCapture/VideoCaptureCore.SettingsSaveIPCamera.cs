/*
 * Saves the capture control's state to disk, checks whether IP cameras are reachable over a
 * socket, seeks and reads the playback position of an RTSP source through DirectShow
 * IMediaSeeking, lists NDI and ONVIF sources, and reads or sets the audio input volume.
 * Settings_Save writes a plain-text info file and then a JSON snapshot of the control. It then
 * writes companion JSON files for video effects, DX11 effects, audio effects and
 * picture-in-picture sources, each named after the main file. These methods share the instance
 * fields rtspPositionSource, audioInput, videoEffectsList (guarded by _videoEffectsLock),
 * _mixerSources, dxVideoEffectsProcessor and audioEffectsProcessor. Each Async method only runs
 * its synchronous counterpart on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.Controls.UI;
using VisioForge.Controls.VideoCapture;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.Shared;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.Shared.NDI;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;
using VisioForge.Controls.UI.Dialogs;


namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Works in two stages, each with its own try. If the info stage throws, the method returns
        /// false before any JSON is written. Returns true only when both stages finish without an
        /// exception. Companion names come from the main file's name: "C:\cfg\cap.json" gives
        /// "cap_video_effects.json", "cap_video_effects_dx11.json", "cap_audio_effects.json" and
        /// "cap_pip.json" in "C:\cfg". A companion file from an earlier save stays on disk when its
        /// list is empty on this call.
        /// </summary>
        public bool Settings_Save([Localizable(false)] string jsonFilename, string infoFilename)
        {
            try
            {
                if (File.Exists(infoFilename))
                {
                    File.Delete(infoFilename);
                }

                if (!File.Exists(infoFilename))
                {
                    var infojsonFolder = Path.GetDirectoryName(infoFilename);

                    // For a bare name such as "info.txt", GetDirectoryName returns an empty
                    // string, so no folder is created and the file is written relative to the
                    // current directory.
                    if (!String.IsNullOrEmpty(infojsonFolder) && !Directory.Exists(infojsonFolder))
                    {
                        Directory.CreateDirectory(infojsonFolder);
                    }

                    using (StreamWriter sw = new StreamWriter(infoFilename))
                    {
                        sw.WriteLine("=== SDK information ===");
                        sw.WriteLine("Version: " + SDK_Version);
                        // State is written through its ToString form.
                        sw.WriteLine("State: " + State);
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_save_SDK_control_settings + " | " + ex.Message, ex);
                return false;
            }

            try
            {
                if (File.Exists(jsonFilename))
                {
                    File.Delete(jsonFilename);
                }

                if (!File.Exists(jsonFilename))
                {
                    var basefolder = Path.GetDirectoryName(jsonFilename);
                    if (!String.IsNullOrEmpty(basefolder) && !Directory.Exists(basefolder))
                    {
                        Directory.CreateDirectory(basefolder);
                    }

                    using (StreamWriter sw = new StreamWriter(jsonFilename))
                    {
                        IgnorableSerializerContractResolver resolver = new IgnorableSerializerContractResolver();
                        resolver.Ignore(typeof(VideoCaptureCore));

                        // ReferenceLoopHandling.Ignore makes Json.NET skip a property that points
                        // back to an object already being serialized, instead of throwing.
                        // NullValueHandling.Ignore leaves null members out of the JSON.
                        JsonSerializerSettings settings = new JsonSerializerSettings
                        {
                            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                            NullValueHandling = NullValueHandling.Ignore,
                            ContractResolver = resolver
                        };

                        // Json.NET serializes the public members of this instance, indented, using
                        // the resolver and settings above.
                        var json = JsonConvert.SerializeObject(this, Formatting.Indented, settings);
                        sw.Write(json);
                    }

                    // save video effects
                    if (Video_Effects_Enabled && this.videoEffectsList != null && this.videoEffectsList.Count > 0)
                    {
                        // This file is written only when video effects are enabled and the list
                        // holds at least one effect. If the main path has no folder part,
                        // Path.Combine with the empty string yields just the companion name.
                        string video_effects_json_filename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_video_effects.json");
                        if (File.Exists(video_effects_json_filename))
                        {
                            File.Delete(video_effects_json_filename);
                        }

                        // The list is serialized while holding _videoEffectsLock, so other code
                        // that takes the same lock cannot change the list during enumeration.
                        // lockTaken makes sure the finally block releases only a lock that was
                        // actually acquired.
                        var locker = this._videoEffectsLock;
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(locker, ref lockTaken);
                            var effects_data = JsonConvert.SerializeObject(this.videoEffectsList, Formatting.Indented);
                            // The file was deleted just above, so AppendAllText creates it fresh
                            // rather than adding to old content.
                            File.AppendAllText(video_effects_json_filename, effects_data);
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                System.Threading.Monitor.Exit(locker);
                            }
                        }
                    }

                    // save video effects DX11
                    if (this.dxVideoEffectsProcessor != null)
                    {
                        if (this.dxVideoEffectsProcessor.Count() > 0)
                        {
                            string video_effects_json_filename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_video_effects_dx11.json");

                            // Unlike the other companion files, this one is not deleted here
                            // first; writing it is left to SaveToJSON.
                            dxVideoEffectsProcessor.SaveToJSON(video_effects_json_filename);
                        }
                    }

                    // save audio effects
                    if (Audio_Effects_Enabled && this.audioEffectsProcessor != null && this.audioEffectsProcessor.Filters.Count > 0)
                    {
                        // create audio settings filename
                        string audio_effects_json_filename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_audio_effects.json");
                        if (File.Exists(audio_effects_json_filename))
                        {
                            File.Delete(audio_effects_json_filename);
                        }

                        // This branch runs only when Filters has at least one entry, and the whole
                        // Filters collection is serialized as one JSON array.
                        var filters = this.audioEffectsProcessor?.Filters;

                        var effects_data = JsonConvert.SerializeObject(filters, Formatting.Indented);
                        File.AppendAllText(audio_effects_json_filename, effects_data);
                    }

                    // save picture-in-picture settings
                    if (this._mixerSources != null)
                    {
                        if (this._mixerSources.Count > 0)
                        {
                            var filename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_pip.json");
                            if (File.Exists(filename))
                            {
                                File.Delete(filename);
                            }

                            // Locks on the list object itself, so any code that changes
                            // _mixerSources must lock the same object to be excluded during
                            // serialization.
                            lock (this._mixerSources)
                            {
                                var json = JsonConvert.SerializeObject(this._mixerSources, Formatting.Indented);
                                File.WriteAllText(filename, json);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                this.logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_save_SDK_control_settings + " | " + ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Tests reachability by opening a connection rather than sending a ping. BeginConnect
        /// starts the attempt, and the wait gives up after timeout. For example, a silent host with
        /// a 2-second timeout returns false after about 2 seconds. A refused connection makes
        /// EndConnect throw; the catch logs it and returns false. A protocol that cannot be paired
        /// with SocketType.Stream makes the Socket constructor throw, which also ends in false.
        /// </summary>
        public bool IP_Camera_CheckAvailable(IPAddress ip, int port, ProtocolType protocol, TimeSpan timeout)
        {
            try
            {
                using (Socket socket = new Socket(ip.AddressFamily, SocketType.Stream, protocol))
                {
                    IAsyncResult result = socket.BeginConnect(ip, port, null, null);

                    if (!result.AsyncWaitHandle.WaitOne(timeout, true))
                    {
                        // Closing the socket abandons the pending connect attempt before returning
                        // false.
                        socket.Close();
                        return false;
                    }
                    else
                    {
                        socket.EndConnect(result);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                logger?.Error(string.Format("Error pinging host:'{0}:{1}'. {2}", ip, port, ex.Message));
                return false;
            }
        }

        public bool IP_Camera_CheckAvailable(Uri url, int port, ProtocolType protocol, TimeSpan timeout)
        {
            try
            {
                if (url == null)
                {
                    throw new NullReferenceException("url is null");
                }

                IPAddress ip = Dns.GetHostAddresses(url.Host)[0];
                using (Socket socket = new Socket(ip.AddressFamily, SocketType.Stream, protocol))
                {
                    IAsyncResult result = socket.BeginConnect(ip, port, null, null);

                    if (!result.AsyncWaitHandle.WaitOne(timeout, true))
                    {
                        socket.Close();
                        return false;
                    }
                    else
                    {
                        socket.EndConnect(result);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                logger?.Error(string.Format("Error pinging host:'{0}'. {1}", url, ex.Message));
                return false;
            }
        }

        public Task<bool> IP_Camera_RTSP_SetPositionAsync(TimeSpan position)
        {
            // Runs the synchronous seek on a thread-pool thread; there is no cancellation.
            return Task.Run(() => IP_Camera_RTSP_SetPosition(position));
        }

        public bool IP_Camera_RTSP_SetPosition(TimeSpan position)
        {
            // The feature is tracked on every call, even when no RTSP source exists and false is
            // returned.
            TrackFeature("IPCamera.RTSP.SetPosition", "Main");

            try
            {
                if (this.rtspPositionSource == null)
                {
                    return false;
                }

                // A source that is not a DSSimpleBaseFilter throws InvalidCastException, which is
                // logged and ends in false. A filter without IMediaSeeking falls through to the
                // final false.
                var ro_seek = ((DSSimpleBaseFilter)this.rtspPositionSource).Filter as IMediaSeeking;
                if (ro_seek != null)
                {
                    // DirectShow positions are in 100-nanosecond units. The cast to long drops the
                    // sub-millisecond part before multiplying, so 1500.7 ms becomes 1500 × 10000 =
                    // 15,000,000. NoPositioning leaves the stop position unchanged.
                    int hr = ro_seek.SetPositions(
                        new DsLong((long)position.TotalMilliseconds * 10000L),
                        AMSeekingSeekingFlags.AbsolutePositioning,
                        new DsLong(0),
                        AMSeekingSeekingFlags.NoPositioning);

                    // Only S_OK (0) counts as success; any other HRESULT, including S_FALSE, gives
                    // false.
                    return hr == 0;
                }
            }
            catch (Exception ex)
            {
                logger?.Error(ex.Message, ex);
            }

            return false;
        }

        public Task<TimeSpan?> IP_Camera_RTSP_GetPositionAsync()
        {
            return Task.Run(() => IP_Camera_RTSP_GetPosition());
        }

        public TimeSpan? IP_Camera_RTSP_GetPosition()
        {
            try
            {
                if (this.rtspPositionSource != null)
                {
                    var ro_seek = ((DSSimpleBaseFilter)this.rtspPositionSource).Filter as IMediaSeeking;
                    if (ro_seek != null)
                    {
                        long position;
                        // A non-zero HRESULT returns null, because default for TimeSpan? is null.
                        if (ro_seek.GetCurrentPosition(out position) != 0)
                        {
                            return default;
                        }

                        // Converts 100-nanosecond units to whole milliseconds: 25,000,000 becomes
                        // 2500 ms, or 2.5 s.
                        int ms = (int)(position / 10000.0);

                        return TimeSpan.FromMilliseconds(ms);
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.Error(ex.Message, ex);
            }

            // The result is null when no RTSP source is set, when its filter lacks IMediaSeeking,
            // or after a logged exception.
            return default;
        }

        /// <summary>
        /// List NDI sources.
        /// </summary>
        /// <param name="showLocalSources">Specifies if we need to show local sources. Default value is TRUE.</param>
        /// <param name="groups">Name of the group of which to list the sources. Examples: groups = { "NEWTEK" }, groups = { "public" }, groups = { "Sports,cameras" }, groups = { "Sports", "cameras" }</param>
        /// <param name="extraIPs">Comma-separated IP addresses to attempt to discover extra NDI sources on. Examples: extraIPs = { "10.0.0.31" }, extraIPs = { "10.0.0.31,10.0.0.32", "10.0.0.33" }, extraIPs = { "10.0.0.31", "10.0.0.32, 10.0.0.33" }</param>
        /// <returns>List of the NDI sources.</returns>
        public Uri[] IP_Camera_NDI_ListSources(bool showLocalSources = true, string[] groups = null, string[] extraIPs = null)
        {
            // Each source found becomes its Uri, in the order FinderSync returns them.
            var list = new List<Uri>();
            var sources = VisioForge.Shared.NDI.FinderSync.ListSources(showLocalSources, groups, extraIPs);
            foreach (Source source in sources)
            {
                list.Add(source.Uri);
            }

            return list.ToArray();
        }

        /// <summary>
        /// List ONVIF sources.
        /// </summary>
        /// <param name="timeout">Operation timeout. Default value is 5000 milliseconds.</param>
        /// <param name="cts">Cancellation token.</param>
        public async Task<Uri[]> IP_Camera_ONVIF_ListSourcesAsync(TimeSpan? timeout, CancellationTokenSource cts)
        {
            // Exceptions from Discover are not caught here and reach the awaiting caller. A null
            // timeout falls back to 5000 ms.
            WsDiscoveryClient client = new WsDiscoveryClient();

            var devices = await client.Discover(timeout ?? TimeSpan.FromMilliseconds(5000), cts);

            List<Uri> list = new List<Uri>();

            // Each device may report several URLs; all are flattened into one array, with
            // duplicates kept.
            foreach (var device in devices)
            {
                foreach (var url in device.Urls)
                {
                    list.Add(url);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Sets audio input device volume.
        /// </summary>
        /// <param name="volume">Volume in percents (0..100).</param>
        /// <param name="autoGain">
        /// <para>TRUE: Auto gain is On.</para> 
        /// <para>FALSE: Auto gain is OFF and value is specified by <c>volume</c> parameter.</para>
        /// </param>
        public Task<bool> Audio_CaptureDevice_SetVolumeAsync(int volume, bool autoGain)
        {
            return Task.Run(() => Audio_CaptureDevice_SetVolume(volume, autoGain));
        }

        /// <summary>
        /// Sets audio input device volume.
        /// </summary>
        /// <param name="volume">Volume in percents (0..100).</param>
        /// <param name="autoGain">
        /// <para>TRUE: Auto gain is On.</para> 
        /// <para>FALSE: Auto gain is OFF and value is specified by <c>volume</c> parameter.</para>
        /// </param>
        public bool Audio_CaptureDevice_SetVolume(int volume, bool autoGain)
        {
            try
            {
                // When audioInput is null nothing is set, and true is still returned.
                if (this.audioInput != null)
                {
                    // Auto gain is requested by passing -1 to VolumeSet, and the volume argument
                    // is then ignored.
                    if (autoGain)
                    {
                        this.audioInput.VolumeSet(-1);
                        return true;
                    }

                    // Maps percent to a 0..1 fraction, so 75 becomes 0.75. Values are not clamped:
                    // 150 is passed on as 1.5.
                    double v = volume / 100d;

                    this.audioInput.VolumeSet(v);
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get volume level of audio input device.
        /// </summary>
        /// <returns>
        /// <para><c>Tuple</c> object which specifies the volume (0..100 in percents) and whenever auto gain is on or off.</para> 
        /// </returns>
        public Task<Tuple<int, bool>> Audio_CaptureDevice_GetVolumeAsync()
        {
            return Task.Run(() => Audio_CaptureDevice_GetVolume());
        }

        /// <summary>
        /// Get volume level of audio input device.
        /// </summary>
        /// <returns>
        /// <para><c>Tuple</c> object which specifies the volume (0..100 in percents) and whenever auto gain is on or off.</para> 
        /// </returns>
        public Tuple<int, bool> Audio_CaptureDevice_GetVolume()
        {
            try
            {
                if (this.audioInput != null)
                {
                    var level = this.audioInput.GetMixerValues();

                    // A mix level of -1 is the auto-gain marker set by
                    // Audio_CaptureDevice_SetVolume. The comparison uses a 0.0001 tolerance
                    // because the level is floating point.
                    bool autoGain = Math.Abs(level.MixLevel - (-1)) < 0.0001;

                    int mixer = 0;
                    if (level.MixLevel >= 0)
                    {
                        // The fraction is converted back to percent by truncation: 0.755 gives 75.
                        mixer = (int)(level.MixLevel * 100);
                    }
                    else
                    {
                        // Negative levels, including the -1 auto-gain marker, are reported as
                        // volume 0.
                        mixer = 0;
                    }

                    return new Tuple<int, bool>(mixer, autoGain);
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
                return null;
            }

            // Null means either no audio input device is present or an error was logged, so
            // callers must check for null before reading the tuple.
            return null;
        }

        public Task<bool> Audio_CaptureDevice_SetMixerValueAsync(AudioMixerValues value, AudioMixerValueType type)
        {
            // Runs Audio_CaptureDevice_SetMixerValue on a thread-pool thread, like the other Async
            // wrappers here.
            return Task.Run(() => Audio_CaptureDevice_SetMixerValue(value, type));
        }
    }
}
