/*
 * Builds two kinds of editor state: a list of deinterlacing technology names that a VMR-9 renderer
 * reports, and a list of timed transition records. To fill the deinterlace list, a temporary
 * filter graph is created and a VMR-9 filter is added to it and set to windowless mode with one
 * stream. The filter is then asked for its modes for a fixed interlaced YUY2 description, and
 * every COM object is released at the end. Each transition method builds one VFTransition and
 * appends it to transitionList; ID 900 marks a fade and ID 1000 marks picture-in-picture. A static
 * helper passes frame grabbing on to DSHelper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VisioForge.MediaFramework;
using DirectShowLib;
using VisioForge.Types;
using VisioForge.Shared;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Slave object for VideoEditor control.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Video renderer deinterlace modes fill.
        /// </summary>
        public void Video_Renderer_Deinterlace_Modes_Fill()
        {
            // Clearing first means the list stays empty when the renderer is not VMR9 or when any
            // probing step returns early.
            deinterlaceModes.Clear();

            // Both COM references are declared outside the try so the finally block can release
            // whichever of them were actually created.
            IFilterGraph2 fg = null;
            IBaseFilter r = null;

            try
            {
                // Only VMR9 is probed; for any other renderer value the method ends with an empty
                // list.
                if (Video_Renderer == VFVideoRendererInternal.VMR9)
                {
                    Guid renderer = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");

                    fg = (IFilterGraph2)new FilterGraph();

                    // If the filter cannot be added, the early return still runs the finally
                    // block, which releases the graph.
                    r = (IBaseFilter)AddFilterFromClsid(fg, renderer, "VMR-9");
                    if (r == null)
                        return;

                    // The configuration interface must be present; without it the method stops
                    // before any modes are queried, and the list is left empty.
                    if (r is IVMRFilterConfig9)
                    {
                        ((IVMRFilterConfig9)r).SetRenderingMode(VMR9Mode.Windowless);
                        ((IVMRFilterConfig9)r).SetNumberOfStreams(1);
                    }
                    else
                        return;

                    IVMRDeinterlaceControl9 deint9;
                    // The deinterlace control is obtained by casting the same filter object, so no
                    // extra reference is created that would need its own release.
                    deint9 = r as IVMRDeinterlaceControl9;
                    if (deint9 == null)
                        return;

                    // The modes are asked for a fixed description (768x576, field-interleaved even
                    // field first, YUY2), not for the real source, so the list shows what the
                    // renderer offers for this format.
                    VMR9VideoDesc VMR9Desc = new VMR9VideoDesc
                    {
                        dwSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(VMR9VideoDesc)),
                        dwSampleWidth = 768,
                        dwSampleHeight = 576,
                        SampleFormat = VMR9SampleFormat.FieldInterleavedEvenFirst,
                        dwFourCC = MakeFourCC("YUY2"),
                    };
                    // 25000/1000 gives 25 input frames per second, and 50000/1000 below gives 50
                    // output frames per second, which is one output frame per field of each
                    // interlaced frame.
                    VMR9Desc.InputSampleFreq.dwNumerator = 25000;
                    VMR9Desc.InputSampleFreq.dwDenominator = 1000;
                    VMR9Desc.OutputFrameFreq.dwNumerator = 50000;
                    VMR9Desc.OutputFrameFreq.dwDenominator = 1000;

                    int hr;
                    int numModes = 0;
                    // First call of a two-call pattern: with a null array it only writes the count
                    // into numModes, which sizes the array for the second call.
                    hr = deint9.GetNumberOfDeinterlaceModes(ref VMR9Desc, ref numModes, null);

                    // The array is allocated even when the count call failed; then numModes is
                    // still 0 and the array is empty.
                    Guid[] guids = new Guid[numModes];

                    // The second call fills guids in place; its return value is not checked, so
                    // the loop below relies only on the first call's hr.
                    if (hr == 0)
                    {
                        if (numModes > 0)
                            deint9.GetNumberOfDeinterlaceModes(ref VMR9Desc, ref numModes, guids);
                    }

                    // dwSize must hold the struct's marshalled size before the call, and the same
                    // Caps instance is reused for every mode in the loop.
                    VMR9DeinterlaceCaps Caps = new VMR9DeinterlaceCaps();
                    Caps.dwSize = Marshal.SizeOf(typeof(VMR9DeinterlaceCaps));

                    if (hr == 0)
                    {
                        for (int inx = 0; inx < numModes; inx++)
                        {
                            // Each mode GUID is queried against the same fixed description used
                            // for the count.
                            deint9.GetDeinterlaceModeCaps(guids[inx], ref VMR9Desc, ref Caps);

                            // Only the technology field of the capabilities is kept, turned into
                            // display text by DSHelper.
                            string strDeintTech = DSHelper.VMR9DeinterlaceModeToStr(Caps.DeinterlaceTechnology);

                            // Several mode GUIDs can report the same technology, so duplicates are
                            // skipped and names keep the order in which they were first seen.
                            if (deinterlaceModes.IndexOf(strDeintTech) == -1)
                                deinterlaceModes.Add(strDeintTech);
                        }
                    }
                }
            }
            finally
            {
                // The renderer is released before the graph on every path, including the early
                // returns above.
                if (r != null)
                    Marshal.ReleaseComObject(r);

                if (fg != null)
                    Marshal.ReleaseComObject(fg);
            }
        }

        /// <summary>
        /// Video renderer deinterlace modes.
        /// </summary>
        /// <returns></returns>
        public List<string> Video_Renderer_Deinterlace_Modes()
        {
            // The field itself is returned, not a copy, so a later fill call clears and refills
            // the very list a caller already holds.
            return deinterlaceModes;
        }

        #region Video_Transition
        /// <summary>
        /// Video transition add.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="id">ID.</param>
        public void Video_Transition_Add(int startTime, int stopTime, int id)
        {
            VFTransition sc;

            try
            {
                // Defaults for a plain transition: both fade percentages are -1 (the fade methods
                // set real percentages), scale is 1, offsets and replication are 0, and the border
                // is black with zero width and softness.
                VFTransition tr = new VFTransition();
                tr.StartTime = startTime;
                tr.StopTime = stopTime;
                tr.ID = id;
                tr.FadeOutPerc = -1;
                tr.FadeInPerc = -1;
                tr.FadeColor = Color.Black;
                tr.BorderColor = Color.Black;
                tr.BorderWidth = 0;
                tr.BorderSoftness = 0;
                tr.ScaleX = 1;
                tr.ScaleY = 1;
                tr.OffsetX = 0;
                tr.OffsetY = 0;
                tr.ReplicateX = 0;
                tr.ReplicateY = 0;
                sc = tr;
                // The record is only queued here; nothing in this method validates the times or
                // the ID against each other or against other entries.
                transitionList.Add(sc);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Video transition add.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="id">ID.</param>
        /// <param name="reverse">Reverse.</param>
        public void Video_Transition_Add(int startTime, int stopTime, int id, bool reverse)
        {
            VFTransition sc;

            try
            {
                // Same defaults as the three-argument overload, with Reverse taken from the
                // caller; that overload leaves Reverse at the VFTransition default.
                VFTransition tr = new VFTransition();
                tr.StartTime = startTime;
                tr.StopTime = stopTime;
                tr.ID = id;
                tr.FadeOutPerc = -1;
                tr.FadeInPerc = -1;
                tr.FadeColor = Color.Black;
                tr.BorderColor = Color.Black;
                tr.BorderWidth = 0;
                tr.BorderSoftness = 0;
                tr.ScaleX = 1;
                tr.ScaleY = 1;
                tr.OffsetX = 0;
                tr.OffsetY = 0;
                tr.ReplicateX = 0;
                tr.ReplicateY = 0;
                tr.Reverse = reverse;
                sc = tr;
                transitionList.Add(sc);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Video transition add.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="id">ID.</param>
        /// <param name="borderColor">Border color.</param>
        /// <param name="borderSoftness">Border softness.</param>
        /// <param name="borderWidth">Border width.</param>
        /// <param name="offsetX">Offset X.</param>
        /// <param name="offsetY">Offset Y.</param>
        /// <param name="replicateX">Replicate X.</param>
        /// <param name="replicateY">Replicate Y.</param>
        /// <param name="scaleX">Scale X.</param>
        /// <param name="scaleY">Scale Y.</param>
        public void Video_Transition_Add(int startTime, int stopTime, int id, Color borderColor, int borderSoftness, int borderWidth, int offsetX, int offsetY, int replicateX, int replicateY, int scaleX, int scaleY)
        {
            VFTransition sc;

            try
            {
                // The border, scale, offset and replication values come from the caller, and
                // Reverse stays at its VFTransition default.
                VFTransition tr = new VFTransition();
                tr.StartTime = startTime;
                tr.StopTime = stopTime;
                tr.ID = id;
                tr.FadeOutPerc = -1;
                tr.FadeInPerc = -1;
                tr.FadeColor = Color.Black;
                tr.BorderColor = borderColor;
                tr.BorderSoftness = borderSoftness;
                tr.BorderWidth = borderWidth;
                tr.ScaleX = scaleX;
                tr.ScaleY = scaleY;
                tr.OffsetX = offsetX;
                tr.OffsetY = offsetY;
                tr.ReplicateX = replicateX;
                tr.ReplicateY = replicateY;
                sc = tr;
                transitionList.Add(sc);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Video transition add.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="id">ID.</param>
        /// <param name="borderColor">Border color.</param>
        /// <param name="borderSoftness">Border softness.</param>
        /// <param name="borderWidth">Border width.</param>
        /// <param name="offsetX">Offset X.</param>
        /// <param name="offsetY">Offset Y.</param>
        /// <param name="replicateX">Replicate X.</param>
        /// <param name="replicateY">Replicate Y.</param>
        /// <param name="scaleX">Scale X.</param>
        /// <param name="scaleY">Scale Y.</param>
        /// <param name="reverse">Reverse.</param>
        public void Video_Transition_Add(int startTime, int stopTime, int id, Color borderColor, int borderSoftness, int borderWidth, int offsetX, int offsetY, int replicateX, int replicateY, int scaleX, int scaleY, bool reverse)
        {
            VFTransition sc;

            try
            {
                // The fully parameterised form: it sets every field the other general overloads
                // set, plus Reverse.
                VFTransition tr = new VFTransition();
                tr.StartTime = startTime;
                tr.StopTime = stopTime;
                tr.ID = id;
                tr.FadeOutPerc = -1;
                tr.FadeInPerc = -1;
                tr.FadeColor = Color.Black;
                tr.BorderColor = borderColor;
                tr.BorderSoftness = borderSoftness;
                tr.BorderWidth = borderWidth;
                tr.ScaleX = scaleX;
                tr.ScaleY = scaleY;
                tr.OffsetX = offsetX;
                tr.OffsetY = offsetY;
                tr.ReplicateX = replicateX;
                tr.ReplicateY = replicateY;
                tr.Reverse = reverse;
                sc = tr;
                transitionList.Add(sc);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Video transition add_ fade in.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="color">Color.</param>
        /// <param name="startPerc">Start perc.</param>
        /// <param name="stopPerc">Stop perc.</param>
        public void Video_Transition_Add_FadeIn(int startTime, int stopTime, Color color, int startPerc, int stopPerc)
        {
            VFTransition sc;

            try
            {
                // startPerc goes to FadeInPerc and stopPerc goes to FadeOutPerc; border and scale
                // fields are left at VFTransition defaults rather than the values the general
                // overloads set.
                VFTransition tr = new VFTransition();
                tr.StartTime = startTime;
                tr.StopTime = stopTime;
                tr.FadeOutPerc = stopPerc;
                tr.FadeInPerc = startPerc;
                tr.ID = 900; // fade in / out
                tr.FadeColor = color;
                sc = tr;
                transitionList.Add(sc);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Video transition add_ fade out.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="color">Color.</param>
        /// <param name="startPerc">Start perc.</param>
        /// <param name="stopPerc">Stop perc.</param>
        public void Video_Transition_Add_FadeOut(int startTime, int stopTime, Color color, int startPerc, int stopPerc)
        {
            VFTransition sc;

            try
            {
                // The body matches the fade-in method field for field, so any difference between a
                // fade in and a fade out can only come from the startPerc and stopPerc values
                // passed.
                VFTransition tr = new VFTransition();
                tr.StartTime = startTime;
                tr.StopTime = stopTime;
                tr.FadeOutPerc = stopPerc;
                tr.FadeInPerc = startPerc;
                tr.ID = 900; // fade in / out
                tr.FadeColor = color;
                sc = tr;
                transitionList.Add(sc);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Video_ transition_ add_ PI.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="srcLeft">The src left.</param>
        /// <param name="srcTop">The src top.</param>
        /// <param name="srcWidth">Width of the source.</param>
        /// <param name="srcHeight">Height of the source.</param>
        public void Video_Transition_Add_PIP(int startTime, int stopTime, int left, int top, int width, int height, int srcLeft, int srcTop, int srcWidth, int srcHeight)
        {
            VFTransition sc;

            try
            {
                // The destination rectangle (left, top, width, height) fills the PIPOffset and
                // PIPWidth/PIPHeight fields, and the source rectangle fills the PIPSrc fields. The
                // 1000 ID tags the entry as picture-in-picture, and fade and border fields stay at
                // their defaults.
                VFTransition tr = new VFTransition();
                tr.StartTime = startTime;
                tr.StopTime = stopTime;
                tr.PIPOffsetX = left;
                tr.PIPOffsetY = top;
                tr.PIPWidth = width;
                tr.PIPHeight = height;
                tr.PIPSrcLeft = srcLeft;
                tr.PIPSrcTop = srcTop;
                tr.PIPSrcWidth = srcWidth;
                tr.PIPSrcHeight = srcHeight;
                tr.ID = 1000;
                sc = tr;
                transitionList.Add(sc);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Video transition clear.
        /// </summary>
        public void Video_Transition_Clear()
        {
            try
            {
                // All transitions are removed, fades and picture-in-picture entries included,
                // since they share one list.
                transitionList.Clear();
            }
            catch
            {
                return;
            }
        }

        #endregion

        #region Helpful
        /// <summary>
        /// Gets the frame from file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="time">The time.</param>
        /// <param name="oldWay">if set to <c>true</c> [old way].</param>
        /// <returns></returns>
        public static Bitmap Helpful_GetFrameFromFile(string filename, int time, bool oldWay)
        {
            // Static and independent of instance state; it always passes File_DS as the source
            // type, and oldWay is passed through unchanged.
            return DSHelper.GetFrameFromFile(filename, time, oldWay, VFMediaPlayerSource.File_DS);
        }
        #endregion
    }
}
