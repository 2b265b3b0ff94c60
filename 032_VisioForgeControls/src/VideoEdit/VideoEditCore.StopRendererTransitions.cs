using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using Serilog;
using VisioForge.Tools;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// The video editor helps you to cut, convert and re-encode video and audio files.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Stops the encoding operation (async version).
        /// </summary>
        public Task StopAsync()
        {
            return Task.Run(() => Stop());
        }

        /// <summary>
        /// Stops the encoding operation.
        /// </summary>
        public void Stop()
        {
            // stopInProgress is true only while StopIntl runs. A call arriving then logs an error and
            // returns at once instead of waiting on the lock for a second pass.
            if (!stopInProgress)
            {
                // Acquire the lock so this method runs on only one thread at a time.
                bool lockTaken = false;
                object lockObject = stopIntlLock;
                try
                {
                    // Enter with the ref flag sets lockTaken only once the lock is actually held,
                    // so the finally never calls Exit on a lock it does not own.
                    Monitor.Enter(lockObject, ref lockTaken);
                    StopIntl();
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(lockObject);
                }
            }
            else
            {
                var logger = coreLogger;
                if (logger is object)
                {
                    logger.Error("Unable to perform Stop because stopping is in progress.");
                }
            }
        }

        /// <summary>
        /// Stops the encoding operation.
        /// </summary>
        private void StopIntl()
        {
            // stopInProgress is set before any component is touched and cleared only at the end, so any
            // Stop call arriving meanwhile is refused by the check in Stop. The try and the catch
            // both fall through to the reset below.
            stopInProgress = true;

            try
            {
                startedAsync = false;

                // Each of these three stops has its own try, so one that throws is logged and the
                // next still runs, in this order.
                try
                {
                    if (ffmpegNetworkStreamer is object)
                        ffmpegNetworkStreamer.Stop();
                }
                catch (Exception ex)
                {
                    coreLogger?.Error(ex.Message, ex);
                }

                try
                {
                    if (ffmpegExeWriter is object)
                        ffmpegExeWriter.Stop();
                }
                catch (Exception ex)
                {
                    coreLogger?.Error(ex.Message, ex);
                }

                try
                {
                    if (ffmpegPipeWriter is object)
                        ffmpegPipeWriter.Stop();
                }
                catch (Exception ex)
                {
                    coreLogger?.Error(ex.Message, ex);
                }

                // This stop has no try of its own. If it throws, the outer catch skips the graph
                // stop, the clearing of dsGraphCallbacks and Clear(), and only sets Status to Idle.
                if (ndiNetworkStreamer is object)
                {
                    ndiNetworkStreamer.Stop();
                    // Fixed 300 ms pause before the graph state is read. It blocks the calling
                    // thread, as does the lock wait; StopAsync runs Stop on a thread pool thread
                    // to keep that off the caller.
                    Thread.Sleep(300);
                }

                if (dsMediaControl is object)
                {
                    FilterState state;
                    // A timeout of 0 returns the current state without waiting for a pending
                    // change. Stop is called only on a Running or Paused graph; a Stopped one is
                    // left alone.
                    dsMediaControl.GetState(0, out state);
                    if (state == FilterState.Running || state == FilterState.Paused)
                    {
                        dsMediaControl.Stop();
                    }
                }

                try
                {
                    if (dsGraphCallbacks is object)
                    {
                        dsGraphCallbacks.Clear(dsGraph);
                        // The field is nulled only after Clear succeeds, so a later Stop skips
                        // this step. If Clear throws, the reference is kept.
                        dsGraphCallbacks = null;
                    }
                }
                catch (Exception ex)
                {
                    coreLogger?.Error(ex.Message, ex);
                }

                // Runs only after every component above has been stopped.
                Clear();
                Status = VFVideoEditStatus.Idle;
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);

                // A failed stop still ends in Idle, so Status never keeps its pre-stop value once
                // Stop returns.
                Status = VFVideoEditStatus.Idle;
            }

            stopInProgress = false;
            isRunning = false;
        }

        /// <summary>
        /// Test function.
        /// For VisioForge internal usage only.
        /// </summary>
        public void Test()
        {
        }

        /// <summary>
        /// Gets video encoders.
        /// </summary>
        /// <returns></returns>
        public List<string> Video_Codecs()
        {
            // Returns the stored list itself, not a copy.
            return videoCodecNames;
        }

        /// <summary>
        /// Adds video filter to the filter stack.
        /// </summary>
        /// <param name="filter">Video filter.</param>
        public void Video_Filters_Add(VFCustomProcessingFilter filter)
        {
            customFilterList.Add(filter);
        }

        /// <summary>
        /// Clears the video filter stack.
        /// </summary>
        public void Video_Filters_Clear()
        {
            customFilterList.Clear();
        }

        private void Video_Renderer_Deinterlace_Modes_Fill()
        {
            if (deinterlaceModesFilled)
            {
                return;
            }

            // The flag is set before any check, so the list is built at most once per instance. An
            // early return leaves the list empty for good, even if Video_Renderer is filled later.
            // Early returns happen when there is no Video_Renderer, when the renderer is not
            // VMR-9, or when a COM query fails.
            deinterlaceModesFilled = true;

            IFilterGraph2 graph = null;
            IBaseFilter renderer = null;

            // Returns before the try, while no COM object exists yet to release.
            if (Video_Renderer == null)
            {
                coreLogger?.Error("Video_Renderer is null, please fill it first.");
                return;
            }

            try
            {
                deinterlaceModeNames.Clear();

                // Only VMR-9 is queried; every other renderer yields an empty list.
                if (Video_Renderer.VideoRendererInternal != VFVideoRendererInternal.VMR9)
                {
                    deinterlaceModeNames.Clear();
                    return;
                }

                // Class ID of the VMR-9 filter. It is added to a throwaway graph only to query
                // capabilities; nothing is connected or run.
                Guid clsid = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");
                graph = new FilterGraph() as IFilterGraph2;
                renderer = FilterGraphTools.AddFilterFromClsid(graph, new DSFilterInitInfo(clsid, "VMR-9"), null);
                if (renderer == null)
                {
                    return;
                }

                var filterConfig = renderer as IVMRFilterConfig9;
                if (filterConfig == null)
                {
                    return;
                }

                // Setting the stream count loads the VMR-9 mixer, so the deinterlace queries below
                // are made with the mixer in place.
                filterConfig.SetRenderingMode(VMR9Mode.Windowless);
                filterConfig.SetNumberOfStreams(1);

                var deinterlaceControl = renderer as IVMRDeinterlaceControl9;
                if (deinterlaceControl == null)
                {
                    return;
                }

                // Modes are queried for this fixed format, not for the clip being edited: 768x576
                // YUY2, with interleaved fields and the even field first. 25000/1000 gives 25
                // input frames per second. 50000/1000 gives 50 output frames per second, one per
                // field.
                var videoDesc = new VMR9VideoDesc();
                // dwSize must hold the marshalled size of the structure before it is passed to
                // COM.
                videoDesc.dwSize = Marshal.SizeOf(typeof(VMR9VideoDesc));
                videoDesc.dwSampleWidth = 768;
                videoDesc.dwSampleHeight = 576;
                videoDesc.SampleFormat = VMR9SampleFormat.FieldInterleavedEvenFirst;
                videoDesc.dwFourCC = FourCC("YUY2");
                videoDesc.InputSampleFreq.dwNumerator = 25000;
                videoDesc.InputSampleFreq.dwDenominator = 1000;
                videoDesc.OutputFrameFreq.dwNumerator = 50000;
                videoDesc.OutputFrameFreq.dwDenominator = 1000;

                int modesCount = 0;
                // Two-call pattern: a null array asks only for the count, then an array of that
                // size is passed back to be filled. When the first call fails, the method returns
                // below before any mode is read.
                int hr = deinterlaceControl.GetNumberOfDeinterlaceModes(ref videoDesc, ref modesCount, null);
                var modes = new Guid[modesCount];
                if (hr == 0 && modesCount > 0)
                {
                    deinterlaceControl.GetNumberOfDeinterlaceModes(ref videoDesc, ref modesCount, modes);
                }

                var caps = new VMR9DeinterlaceCaps();
                caps.dwSize = Marshal.SizeOf(typeof(VMR9DeinterlaceCaps));
                if (hr != 0)
                {
                    return;
                }

                for (int i = 0; i < modesCount; i++)
                {
                    // caps is reused for every mode and keeps its dwSize. Names are deduplicated,
                    // so two modes reporting the same technology produce one entry.
                    deinterlaceControl.GetDeinterlaceModeCaps(modes[i], ref videoDesc, ref caps);
                    string modeName = caps.DeinterlaceTechnology.ToString();
                    if (deinterlaceModeNames.IndexOf(modeName) == -1)
                    {
                        deinterlaceModeNames.Add(modeName);
                    }
                }
            }
            finally
            {
                // Runs on every exit once the try has begun, including the early returns. The
                // filter is released before the graph.
                if (renderer is object)
                {
                    Marshal.ReleaseComObject(renderer);
                }

                if (graph is object)
                {
                    Marshal.ReleaseComObject(graph);
                }
            }
        }

        /// <summary>
        /// Builds a FourCC code from its four-character name.
        /// </summary>
        private static int FourCC(string code)
        {
            // Packs the first four characters little-endian, with the first character in the
            // lowest byte. Example: "YUY2" is 0x59, 0x55, 0x59, 0x32, giving 0x32595559. Needs at
            // least four characters, otherwise indexing throws. A character above 0xFF would spill
            // into the next byte.
            return code[0] | (code[1] << 8) | (code[2] << 16) | (code[3] << 24);
        }

        /// <summary>
        /// Gets the list of video deinterlace modes.
        /// </summary>
        public List<string> Video_Renderer_Deinterlace_Modes()
        {
            // Returns the cached list itself, not a copy, so changes a caller makes show up in
            // later calls.
            if (!deinterlaceModesFilled)
            {
                Video_Renderer_Deinterlace_Modes_Fill();
            }

            return deinterlaceModeNames;
        }

        /// <summary>
        /// Gets the range (minimum and maximum values) of adjust value.
        /// </summary>
        public VideoRendererVideoAdjustRanges Video_Renderer_VideoAdjust_GetRanges(VFVideoRendererAdjustment adjustment)
        {
            try
            {
                // Null means unavailable for any reason: no dsMainScreen, a range query reporting
                // false, or an exception. Callers cannot tell these apart.
                if (dsMainScreen is null)
                {
                    return null;
                }

                float min, max, defaultValue, step;
                if (!dsMainScreen.ProcAmp_GetRanges(adjustment, out min, out max, out defaultValue, out step))
                {
                    return null;
                }

                return new VideoRendererVideoAdjustRanges()
                {
                    Min = min,
                    Max = max,
                    Default = defaultValue,
                    Step = step
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the range (minimum and maximum values) of adjust value (async version).
        /// </summary>
        public Task<VideoRendererVideoAdjustRanges> Video_Renderer_VideoAdjust_GetRangesAsync(VFVideoRendererAdjustment adjustment)
        {
            return Task.Run(() => Video_Renderer_VideoAdjust_GetRanges(adjustment));
        }

        /// <summary>
        /// Gets the adjust value (async version).
        /// </summary>
        public Task<float?> Video_Renderer_VideoAdjust_GetValuesAsync(VFVideoRendererAdjustment adjustment)
        {
            return Task.Run(() => Video_Renderer_VideoAdjust_GetValues(adjustment));
        }

        /// <summary>
        /// Gets the adjust value.
        /// </summary>
        public float? Video_Renderer_VideoAdjust_GetValues(VFVideoRendererAdjustment adjustment)
        {
            try
            {
                // A value is returned only when dsMainScreen exists and the read succeeds;
                // otherwise the result is null.
                if (!(dsMainScreen is null) && dsMainScreen.ProcAmp_GetValue(adjustment, out float value))
                {
                    return new float?(value);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the adjust value (async version).
        /// </summary>
        public Task<bool> Video_Renderer_VideoAdjust_SetValueAsync(VFVideoRendererAdjustment adjustment, float value)
        {
            return Task.Run(() => Video_Renderer_VideoAdjust_SetValue(adjustment, value));
        }

        /// <summary>
        /// Sets the adjust value.
        /// </summary>
        public bool Video_Renderer_VideoAdjust_SetValue(VFVideoRendererAdjustment adjustment, float value)
        {
            try
            {
                // False covers a missing dsMainScreen, a rejected value and an exception alike.
                if (dsMainScreen is null)
                {
                    return false;
                }

                return dsMainScreen.ProcAmp_SetValue(adjustment, value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the supported adjustments (async version).
        /// </summary>
        public Task<VFVideoRendererAdjustmentSupported> Video_Renderer_VideoAdjust_GetSupportedAsync()
        {
            return Task.Run(() => Video_Renderer_VideoAdjust_GetSupported());
        }

        /// <summary>
        /// Gets the supported adjustments.
        /// </summary>
        public VFVideoRendererAdjustmentSupported Video_Renderer_VideoAdjust_GetSupported()
        {
            try
            {
                // Null when there is no dsMainScreen or the query throws.
                if (dsMainScreen is null)
                {
                    return null;
                }
                else
                {
                    dsMainScreen.ProcAmp_GetSupported(out bool brightness, out bool contrast, out bool hue, out bool saturation);

                    return new VFVideoRendererAdjustmentSupported(brightness, contrast, hue, saturation);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Adds clip to transition stack.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="id">Transition ID (0 - wipe left-to-right).</param>
        public void Video_Transition_Add(TimeSpan startTime, TimeSpan stopTime, int id)
        {
            try
            {
                // Defaults for this overload: black border, and no softness, width, offset or
                // replication. Scale is 1 on both axes.
                var transition = new TransitionItems.EditTransitionItem();
                transition.SetStart(startTime);
                transition.SetStop(stopTime);
                transition.SetWipeCode(id);
                transition.BorderColor = Color.Black;
                transition.BorderSoftness = 0;
                transition.BorderWidth = 0;
                transition.OffsetX = 0;
                transition.OffsetY = 0;
                transition.ReplicateX = 0;
                transition.ReplicateY = 0;
                transition.ScaleX = 1;
                transition.ScaleY = 1;
                // These three calls get the same fixed values in every overload, so callers cannot
                // change them through these methods.
                transition.SetFadeInPercent(-1);
                transition.SetFadeOutPercent(-1);
                transition.SetFadeColor(Color.Black);

                // Times and id are stored without checks. Any exception is logged and swallowed,
                // so on failure nothing is added and the caller gets no signal.
                addedTransitions.Add(transition);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Adds clip to transition stack.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="id">Transition ID (0 - wipe left-to-right).</param>
        /// <param name="reverse">Reverse transitions: from this to this or from next clip to this clip.</param>
        public void Video_Transition_Add(TimeSpan startTime, TimeSpan stopTime, int id, bool reverse)
        {
            try
            {
                var transition = new TransitionItems.EditTransitionItem();
                transition.SetStart(startTime);
                transition.SetStop(stopTime);
                transition.SetWipeCode(id);
                transition.BorderColor = Color.Black;
                transition.BorderSoftness = 0;
                transition.BorderWidth = 0;
                transition.OffsetX = 0;
                transition.OffsetY = 0;
                transition.ReplicateX = 0;
                transition.ReplicateY = 0;
                transition.ScaleX = 1;
                transition.ScaleY = 1.0;
                transition.SetFadeInPercent(-1);
                transition.SetFadeOutPercent(-1);
                transition.SetFadeColor(Color.Black);
                // Only the overloads that take reverse make this call; the others leave the
                // object's default.
                transition.SetReverse(reverse);
                addedTransitions.Add(transition);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Adds clip to transition stack.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="id">Transition ID (0 - wipe left-to-right).</param>
        /// <param name="borderColor">Border color (default: black).</param>
        /// <param name="borderSoftness">Border softness (0 - 100, default: 0).</param>
        /// <param name="borderWidth">Border width (0 to infinity, default is 0).</param>
        /// <param name="offsetX">X offset (-infitity to infinity, default is 0, -1 part of next clip, 1 - part of current clip).</param>
        /// <param name="offsetY">Y offset (-infitity to infinity, default is 0, -1 part of next clip, 1 - part of current clip).</param>
        /// <param name="replicateX">Replicate X axis.</param>
        /// <param name="replicateY">Replicate Y axis.</param>
        /// <param name="scaleX">Scale X axis.</param>
        /// <param name="scaleY">Scale Y axis.</param>
        public void Video_Transition_Add(TimeSpan startTime, TimeSpan stopTime, int id, Color borderColor, int borderSoftness, int borderWidth, int offsetX, int offsetY, int replicateX, int replicateY, int scaleX, int scaleY)
        {
            try
            {
                {
                    var transition = new TransitionItems.EditTransitionItem();
                    transition.SetStart(startTime);
                    transition.SetStop(stopTime);
                    transition.SetWipeCode(id);
                    // Values are passed through unchanged; the ranges in the parameter docs are
                    // not enforced here.
                    transition.BorderColor = borderColor;
                    transition.BorderSoftness = borderSoftness;
                    transition.BorderWidth = borderWidth;
                    transition.OffsetX = offsetX;
                    transition.OffsetY = offsetY;
                    transition.ReplicateX = replicateX;
                    transition.ReplicateY = replicateY;
                    transition.ScaleX = scaleX;
                    transition.ScaleY = scaleY;
                    transition.SetFadeInPercent(-1);
                    transition.SetFadeOutPercent(-1);
                    transition.SetFadeColor(Color.Black);
                    addedTransitions.Add(transition);
                }
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Adds clip to transition stack.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="id">Transition ID (0 - wipe left-to-right).</param>
        /// <param name="borderColor">Border color (default: black).</param>
        /// <param name="borderSoftness">Border softness (0 - 100, default: 0).</param>
        /// <param name="borderWidth">Border width (0 to infinity, default is 0).</param>
        /// <param name="offsetX">X offset (-infitity to infinity, default is 0, -1 part of next clip, 1 - part of current clip).</param>
        /// <param name="offsetY">Y offset (-infitity to infinity, default is 0, -1 part of next clip, 1 - part of current clip).</param>
        /// <param name="replicateX">Replicate X axis.</param>
        /// <param name="replicateY">Replicate Y axis.</param>
        /// <param name="scaleX">Scale X axis.</param>
        /// <param name="scaleY">Scale Y axis.</param>
        /// <param name="reverse">Reverse transitions: from this to this or from next clip to this clip.</param>
        public void Video_Transition_Add(TimeSpan startTime, TimeSpan stopTime, int id, Color borderColor, int borderSoftness, int borderWidth, int offsetX, int offsetY, int replicateX, int replicateY, int scaleX, int scaleY, bool reverse)
        {
            try
            {
                var transition = new TransitionItems.EditTransitionItem();
                transition.SetStart(startTime);
                transition.SetStop(stopTime);
                transition.SetWipeCode(id);
                transition.BorderColor = borderColor;
                transition.BorderSoftness = borderSoftness;
                transition.BorderWidth = borderWidth;
                transition.OffsetX = offsetX;
                transition.OffsetY = offsetY;
                transition.ReplicateX = replicateX;
                transition.ReplicateY = replicateY;
                transition.ScaleX = scaleX;
                transition.ScaleY = scaleY;
                transition.SetFadeInPercent(-1);
                transition.SetFadeOutPercent(-1);
                transition.SetFadeColor(Color.Black);
                transition.SetReverse(reverse);
                addedTransitions.Add(transition);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }
    }
}
