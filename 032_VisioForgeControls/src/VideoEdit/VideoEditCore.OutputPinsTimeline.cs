/*
 * Collects the DirectShow output pins that the render engine exposes for each timeline group, and
 * creates the default timeline those groups belong to. GetGraphOutputPins first releases any pins
 * left from an earlier call. In convert mode it then turns preview mode off for every group before
 * asking the render engine for each group's output pin. Each pin is sorted by media type: the
 * video pin goes into one field, up to four audio pins fill their fields in order, and
 * audioGroupCount records how many audio groups were seen. defaultTimeline must exist before pins
 * are collected, and AddTimeline creates it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

using VisioForge.Controls.UI;
using VisioForge.Controls.VideoEdit.Timeline;
using VisioForge.Controls.VideoEdit.Timeline.Timeline;
using VisioForge.Core;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.Shared.Helpers;
using Newtonsoft.Json;
using Serilog;
using Serilog.Core;
using VisioForge.Types;
using VisioForge.MediaFramework;

using Color = System.Drawing.Color;
using Size = System.Drawing.Size;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Output pins get

        /// <summary>
        /// Get output pins from graph.
        /// </summary>
        private void GetGraphOutputPins()
        {
            int hr;

            // The counter restarts at zero so that repeated calls report only the audio groups
            // found in this pass.
            audioGroupCount = 0;

            // Releasing and nulling every pin field matters for two reasons: it drops the COM
            // references from a previous call, and the audio slot selection below relies on null
            // fields to find the next free slot.
            if (videoOutputPin0 != null)
            {
                Marshal.ReleaseComObject(videoOutputPin0);
                videoOutputPin0 = null;
            }

            if (audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(audioOutputPin0);
                audioOutputPin0 = null;
            }

            if (audioOutputPin1 != null)
            {
                Marshal.ReleaseComObject(audioOutputPin1);
                audioOutputPin1 = null;
            }

            if (audioOutputPin2 != null)
            {
                Marshal.ReleaseComObject(audioOutputPin2);
                audioOutputPin2 = null;
            }

            if (audioOutputPin3 != null)
            {
                Marshal.ReleaseComObject(audioOutputPin3);
                audioOutputPin3 = null;
            }

            IAMTimelineObj sourceObject;

            // get count of groups
            hr = defaultTimeline.Timeline.GetGroupCount(out int groupCount);

            if (hr != 0)
            {
                coreLogger?.Error(Resources.Resources.Unable_to_get_group_count);
            }

            if (Mode == VFVideoEditMode.Convert)
            {
                // In convert mode every group has preview mode turned off, so the render engine
                // processes all frames instead of being allowed to drop them for real-time
                // playback. Each group object is released in the finally block even when the call
                // throws.
                for (int i = groupCount - 1; i >= 0; i--)
                {
                    hr = defaultTimeline.Timeline.GetGroup(out sourceObject, i);
                    DESError.ThrowExceptionForHR(hr);

                    try
                    {
                        hr = ((IAMTimelineGroup)sourceObject).SetPreviewMode(false);
                        DESError.ThrowExceptionForHR(hr);
                    }
                    finally
                    {
                        VisioForge.Shared.ComHelper.ReleaseComObject(sourceObject);
                    }
                }
            }

            // A failing GetGroupOutputPin call is not fatal: known result codes are logged with a
            // readable message, and the group is skipped.
            for (int i2 = 0; i2 < groupCount; i2++)
            {
                IPin outputPin;

                hr = dsRenderEngine.GetGroupOutputPin(i2, out outputPin);

                if (hr != 0)
                {
                    if (hr == -2147483645)
                    {
                        coreLogger?.Error("GetGroupOutputPin: Invalid argument.");
                    }
                    else if (hr == -2147467261)
                    {
                        coreLogger?.Error("GetGroupOutputPin: Invalid pointer.");
                    }
                    else if (hr == -2147418113)
                    {
                        coreLogger?.Error("GetGroupOutputPin: Unexpected error.");
                    }
                    else if (hr == -2147220479)
                    {
                        coreLogger?.Error("GetGroupOutputPin: Operation failed because project was not rendered successfully.");
                    }
                    else if (hr == -2147220478)
                    {
                        coreLogger?.Error("GetGroupOutputPin: Render engine failed to initialize.");
                    }
                    else if (hr == 1)
                    {
                        coreLogger?.Error("GetGroupOutputPin: Group does not have an output pin.");
                    }

                    continue;
                }

                // The temporary pin is only used to test the media type. The field receives its
                // own pin reference from a second GetGroupOutputPin call, and the temporary one is
                // released at the end of the loop body.
                if (PinHelper.PinHaveThisType(outputPin, MediaType.Video))
                {
                    hr = dsRenderEngine.GetGroupOutputPin(i2, out videoOutputPin0);

                    if (hr != 0)
                    {
                        coreLogger?.Error(string.Empty);
                    }
                }
                else if (PinHelper.PinHaveThisType(outputPin, MediaType.Audio))
                {
                    // Audio groups fill the four fields in group order, so three audio groups at
                    // indices 1, 2 and 3 land in audioOutputPin0, audioOutputPin1 and
                    // audioOutputPin2. A fifth or later audio group is counted here but gets no
                    // field.
                    audioGroupCount++;

                    if (audioOutputPin0 == null)
                    {
                        hr = dsRenderEngine.GetGroupOutputPin(i2, out audioOutputPin0);

                        if (hr != 0)
                        {
                            coreLogger?.Error(string.Empty);
                        }
                    }
                    else if (audioOutputPin1 == null)
                    {
                        hr = dsRenderEngine.GetGroupOutputPin(i2, out audioOutputPin1);

                        if (hr != 0)
                        {
                            coreLogger?.Error(Resources.Resources.Unable_to_get_audio_group_2_output_pin);
                        }
                    }
                    else if (audioOutputPin2 == null)
                    {
                        hr = dsRenderEngine.GetGroupOutputPin(i2, out audioOutputPin2);

                        if (hr != 0)
                        {
                            coreLogger?.Error(string.Empty);
                        }
                    }
                    else if (audioOutputPin3 == null)
                    {
                        hr = dsRenderEngine.GetGroupOutputPin(i2, out audioOutputPin3);

                        if (hr != 0)
                        {
                            coreLogger?.Error(string.Empty);
                        }
                    }
                }

                if (outputPin != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(outputPin);
                }
            }
        }
        #endregion

        /// <summary>
        /// Add DefaultTimeline.
        /// </summary>
        private void AddTimeline()
        {
            // A zero or negative frame rate is replaced with 25 before the timeline is built, so
            // for example -1 becomes 25.
            if (Video_FrameRate <= 0)
            {
                Video_FrameRate = 25; // default
            }

            // The timeline is created only once, so a later frame-rate change does not rebuild an
            // existing timeline.
            if (defaultTimeline == null)
            {
                defaultTimeline = new DefaultTimeline(Video_FrameRate);
            }
        }
    }
}
