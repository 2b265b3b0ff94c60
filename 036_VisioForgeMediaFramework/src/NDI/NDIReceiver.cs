/*
 * Receives NDI video and audio from one network source and raises an event for each frame. Connect
 * gets a source list from FinderSync and matches the requested URI against each source's URI, with
 * query strings removed. It then creates a native receiver for the match and starts a background
 * thread, and a low_quality query value picks the bandwidth. The thread polls the receiver, passes
 * video pixels in place, converts audio to interleaved 32-bit float in a temporary buffer, and
 * frees each native frame after its event returns. Disconnect raises an exit flag, waits for the
 * thread and destroys the receiver handle that both threads share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web;
using VisioForge.Shared;
using VisioForge.Shared.MFT;
using VisioForge.Shared.NDI;
using VisioForge.Shared.NDI.Pinvoke;
using Serilog;

namespace VisioForge.MediaFramework.NDI
{
    public class NDIReceiver
    {
        private readonly ILogger _logger;

        /// <summary>
        /// Native receiver handle, where IntPtr.Zero means none; Connect sets it, Disconnect clears
        /// it, and the receive thread checks it in its loop condition and uses it for every capture
        /// and free.
        /// </summary>
        private IntPtr _pReceiveInstancePtr;

        private Thread _ReceiveThread = null;

        /// <summary>
        /// Set by Disconnect to make the receive thread leave its loop, then reset to false once
        /// the thread has ended.
        /// </summary>
        private bool _exitThread = false;

        /// <summary>
        /// Replaced by each Connect call with the sources found at that moment.
        /// </summary>
        private List<Source> NDISources;

        public NDIReceiver(ILogger logger)
        {
            this._logger = logger;

            CustomRedist.ConfigureNDIRedist();
        }

        /// <summary>
        /// Parses a query string into a dictionary of key-value pairs.
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        private static Dictionary<string, string> ParseQueryString(string queryString)
        {
            var nvc = HttpUtility.ParseQueryString(queryString);

            // A query holding a bare value with no '=', such as "?abc", parses to one entry whose
            // key is null, which ToDictionary would reject; that case yields an empty dictionary
            // instead.
            if (nvc.Count == 1 && nvc.Keys[0] == null)
            {
                return new Dictionary<string, string>();
            }

            // Repeated keys arrive comma-joined, so "?low_quality=true&low_quality=false" gives
            // "true,false", which Connect treats as not "true".
            return nvc.AllKeys.ToDictionary(k => k, k => nvc[k]);
        }

        /// <summary>
        /// Called when a new video frame is available.
        /// </summary>
        public event EventHandler<RAWVideoFrameEventArgs> OnVideoFrame;

        /// <summary>
        /// Called when a new audio frame is available.
        /// </summary>
        public event EventHandler<RAWAudioFrameEventArgs> OnAudioFrame;

        /// <summary>
        /// Starts playback of selected source.
        /// </summary>
        public bool Connect(Uri uri, string[] extraIPs = null)
        {
            var q = ParseQueryString(uri.Query);

            NDISources = FinderSync.ListSources(true, null, extraIPs);

            // Any previous receiver and thread are torn down before matching, so even a failed
            // Connect leaves nothing connected.
            Disconnect();

            if (string.IsNullOrEmpty(uri.ToString()))
            {
                _logger?.Error("URL is empty for NDI source.");

                return false;
            }

            // Both name pointers start as IntPtr.Zero and stay so if no source matches, which the
            // check below relies on.
            var find_create = new NDIlib.source_t();

            foreach (var source in NDISources)
            {
                string ip1;
                if (!string.IsNullOrEmpty(source.Uri.Query))
                {
                    ip1 = source.Uri.AbsoluteUri.Replace(source.Uri.Query, string.Empty);
                }
                else
                {
                    ip1 = source.Uri.AbsoluteUri;
                }

                var ip2 = string.IsNullOrEmpty(uri.Query) ? uri.AbsoluteUri : uri.AbsoluteUri.Replace(uri.Query, string.Empty);

                if (ip1 == ip2)
                {
                    // The first matching source wins; its name and address become UTF-8 native
                    // strings for the create call.
                    find_create.p_ndi_name = UTF.StringToUtf8(source.Name);
                    find_create.p_url_address = UTF.StringToUtf8(source.Address);
                    break;
                }
            }

            if (find_create.p_ndi_name == IntPtr.Zero && find_create.p_url_address == IntPtr.Zero)
            {
                _logger?.Error("Unable to find NDI source.");

                return false;
            }

            IntPtr NDI_name_ptr = UTF.StringToUtf8("VF NDI Receiver");

            // We now have a source. We need to create a receiver for it
            var recv_create = new NDIlib.recv_create_v3_t();

            recv_create.source_to_connect_to = find_create;

            // Receive video as BGRX/BGRA.
            recv_create.color_format = NDIlib.recv_color_format_e.recv_color_format_BGRX_BGRA;

            // Only the exact text "true" selects lowest bandwidth; a missing key, "True", "1" or
            // any other value selects highest.
            if (q.ContainsKey("low_quality"))
            {
                if (q["low_quality"] == "true")
                {
                    recv_create.bandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_lowest;
                }
                else
                {
                    recv_create.bandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_highest;
                }
            }
            else
            {
                recv_create.bandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_highest;
            }

            // Video fields are not allowed in this receiver's create settings.
            recv_create.allow_video_fields = false;

            recv_create.p_ndi_recv_name = NDI_name_ptr;

            // Create the receiver
            _pReceiveInstancePtr = NDIlib.recv_create_v3(ref recv_create);

            // The receiver name buffer is released as soon as recv_create_v3 returns, whether or
            // not creation succeeded.
            Marshal.FreeHGlobal(NDI_name_ptr);

            // On failure no thread is started and the handle stays IntPtr.Zero.
            if (_pReceiveInstancePtr == IntPtr.Zero)
            {
                return false;
            }

            // Reports this receiver to the sender as on program and not on preview.
            SetTallyIndicators(true, false);

            // Run the capture thread.
            _ReceiveThread = new Thread(ReceiveThreadProc)
            {
                IsBackground = true,
                Name = "NdiExampleReceiveThread"
            };

            // The thread starts only after the handle is set, since the loop ends at once when the
            // handle is zero.
            _ReceiveThread.Start();

            return true;
        }

        public void Disconnect()
        {
            // Runs before the handle is destroyed; when no receiver exists, SetTallyIndicators
            // returns without a native call.
            SetTallyIndicators(false, false);

            // stop the receive thread
            if (_ReceiveThread != null)
            {
                _exitThread = true;
                // Polls every 100 ms, so the wait can last up to the 500 ms capture timeout plus
                // the time a frame handler takes.
                while (_ReceiveThread.IsAlive)
                {
                    Thread.Sleep(100);
                }
            }

            _ReceiveThread = null;

            // Cleared so the thread started by the next Connect does not exit straight away.
            _exitThread = false;

            // Destroy the receiver
            NDIlib.recv_destroy(_pReceiveInstancePtr);
            // Zeroed so tally calls and a later receive loop see that no receiver exists.
            _pReceiveInstancePtr = IntPtr.Zero;
        }

        /// <summary>
        /// Set the tally state of this receiver
        /// </summary>
        /// <param name="onProgram"></param>
        /// <param name="onPreview"></param>
        private void SetTallyIndicators(bool onProgram, bool onPreview)
        {
            if (_pReceiveInstancePtr == IntPtr.Zero)
            {
                return;
            }

            var tallyState = new NDIlib.tally_t
            {
                on_program = onProgram,
                on_preview = onPreview
            };

            NDIlib.recv_set_tally(_pReceiveInstancePtr, ref tallyState);
        }

        private void ReceiveThreadProc()
        {
            var video_frame = new NDIlib.video_frame_v2_t();
            var audio_frame = new NDIlib.audio_frame_v2_t();
            var metadata_frame = new NDIlib.metadata_frame_t();

            while (!_exitThread && _pReceiveInstancePtr != IntPtr.Zero)
            {
                // Fresh structs on each pass keep pointers from an already freed frame from being
                // passed back to the capture call.
                video_frame = new NDIlib.video_frame_v2_t();
                audio_frame = new NDIlib.audio_frame_v2_t();
                metadata_frame = new NDIlib.metadata_frame_t();

                // The 500 ms timeout makes the call return frame_type_none when nothing arrives,
                // so the exit flag is checked again between frames.
                switch (NDIlib.recv_capture_v2(_pReceiveInstancePtr, ref video_frame, ref audio_frame, ref metadata_frame, 500))
                {
                    case NDIlib.frame_type_e.frame_type_none:
                        {
                            break;
                        }
                    case NDIlib.frame_type_e.frame_type_video:
                        {
                            // A video frame without pixel data is still handed back to the
                            // receiver before skipping it.
                            if (video_frame.p_data == IntPtr.Zero)
                            {
                                NDIlib.recv_free_video_v2(_pReceiveInstancePtr, ref video_frame);
                                break;
                            }

                            // Bytes are rows times stride, so a 1920x1080 frame with a 7680-byte
                            // stride gives 8,294,400.
                            int frame_size = Convert.ToInt32(video_frame.yres) * Convert.ToInt32(video_frame.line_stride_in_bytes);

                            var videoFrame = new RAWVideoFrame();
                            videoFrame.Info.Width = video_frame.xres;
                            videoFrame.Info.Height = video_frame.yres;
                            videoFrame.Info.Stride = video_frame.line_stride_in_bytes;
                            videoFrame.DataSize = frame_size;
                            // Labelled BGRA to match the BGRX/BGRA colour format requested at
                            // creation.
                            videoFrame.Info.Colorspace = VFMFVideoColorSpace.BGRA;
                            videoFrame.Info.FrameRateNum = video_frame.frame_rate_N;
                            videoFrame.Info.FrameRateDen = video_frame.frame_rate_D;
                            // Data points into native frame memory that is freed right after the
                            // event returns, so handlers must copy pixels before returning.
                            videoFrame.Data = video_frame.p_data;
                            videoFrame.Timestamp = video_frame.timestamp;

                            OnVideoFrame?.Invoke(this, new RAWVideoFrameEventArgs(videoFrame));

                            NDIlib.recv_free_video_v2(_pReceiveInstancePtr, ref video_frame);

                            break;
                        }
                    case NDIlib.frame_type_e.frame_type_audio:
                        {
                            // Audio frames with no data or zero samples raise no event but are
                            // still freed below.
                            if (audio_frame.p_data != IntPtr.Zero && audio_frame.no_samples != 0)
                            {
                                // Samples times channels times four bytes, so 1024 samples in
                                // stereo need 8192 bytes.
                                int new_buffer_size = Convert.ToInt32(audio_frame.no_samples) * Convert.ToInt32(audio_frame.no_channels) * sizeof(float);

                                var audioFrame = new RAWAudioFrame();
                                audioFrame.Info.SampleRate = audio_frame.sample_rate;
                                audioFrame.Info.Channels = audio_frame.no_channels;
                                // 32 bits per sample, matching the float format set below.
                                audioFrame.Info.BPS = 32;
                                audioFrame.BufferSize = new_buffer_size;
                                audioFrame.Info.Format = VFMFAudioFormat.F32LE;

                                var _audio_buffer_16s_interleaved = new NDIlib.audio_frame_interleaved_32f_t
                                {
                                    sample_rate = audio_frame.sample_rate,
                                    no_channels = audio_frame.no_channels,
                                    no_samples = audio_frame.no_samples,
                                    timecode = audio_frame.timecode,
                                    p_data = Marshal.AllocCoTaskMem(new_buffer_size)
                                };

                                // convert to interleaved 32 bit float
                                NDIlib.util_audio_to_interleaved_32f_v2(ref audio_frame, ref _audio_buffer_16s_interleaved);

                                // The handler receives this CoTaskMem buffer; it is freed after the
                                // event returns, so handlers must copy audioFrame.Buffer before returning.
                                audioFrame.Buffer = _audio_buffer_16s_interleaved.p_data;
                                // The timestamp comes from the native frame and the timecode goes
                                // to the conversion struct.
                                audioFrame.Timestamp = audio_frame.timestamp;

                                OnAudioFrame?.Invoke(this, new RAWAudioFrameEventArgs(audioFrame));

                                Marshal.FreeCoTaskMem(_audio_buffer_16s_interleaved.p_data);
                            }

                            // free frame
                            NDIlib.recv_free_audio_v2(_pReceiveInstancePtr, ref audio_frame);
                            break;
                        }
                    case NDIlib.frame_type_e.frame_type_metadata:
                        {
                            // Metadata frames are not forwarded, only released.
                            NDIlib.recv_free_metadata(_pReceiveInstancePtr, ref metadata_frame);
                            break;
                        }
                    // Any other result is ignored and the loop polls again.
                    default:
                        break;
                }
            }
        }
    }
}
