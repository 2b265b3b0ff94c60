/*
 * Supplies the video editing core with its lists of transition names and WMV profiles, its video
 * renderer, and its progress forwarding. ScreenParametersFill reuses the current renderer in
 * dsMainScreen, or creates one if there is none. It then raises the settings-ready event and
 * copies the Video_Renderer options into the renderer. Next it binds the renderer to the parent
 * control's window handle and size, and only then calls AddVideoHandlers. AddVideoRenderer instead
 * always throws away the current renderer and builds a new one. Progress from the worker reaches
 * subscribers only when it is above zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;
using Serilog;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// VideoEdit class (core).
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Adds every transition name to the caller's list and then sorts it. Existing entries stay
        /// and are sorted together with the new ones. List.Sort uses the default culture-aware
        /// string comparer, so the final order is alphabetical, not the order of the Add calls. For
        /// example, "4-point star" sorts ahead of "Arrow head, down", and "Arrow head, down" sorts
        /// ahead of "Arrow head, left". Any code that picks a transition by its index must use the
        /// sorted positions.
        /// </summary>
        [Localizable(false)]
        private static void FillTransitionNames(ref List<string> list)
        {
            list.Add("Horizontal");
            list.Add("Radial, left-right, top");
            list.Add("Vertical");
            list.Add("Radial, up-down, right");
            list.Add("Upper left");
            list.Add("Radial, left-right, top-bottom");
            list.Add("Upper right");
            list.Add("Radial, up-down, left-right");
            list.Add("Lower right");
            list.Add("Radial, top");
            list.Add("Lower left");
            list.Add("Radial, right");
            list.Add("Four corners");
            list.Add("Radial, bottom");
            list.Add("Four squares");
            list.Add("Radial, left");
            list.Add("Barn doors, vertical");
            list.Add("Radial, top clockwise, bottom clockwise");
            list.Add("Barn doors, horizontal");
            list.Add("Radial, left clockwise, right clockwise");
            list.Add("Top center");
            list.Add("Radial, top clockwise, bottom anticlockwise");
            list.Add("Right center");
            list.Add("Radial, left clockwise, right anticlockwise");
            list.Add("Bottom center");
            list.Add("Radial, top split");
            list.Add("Left center");
            list.Add("Radial, right split");
            list.Add("Diagonal, NW to SE");
            list.Add("Radial, bottom split");
            list.Add("Diagonal, NE to SW");
            list.Add("Radial, left split");
            list.Add("Triangles, top/bottom");
            list.Add("Radial, top-bottom split");
            list.Add("Triangles, left/right");
            list.Add("Radial, left-right split");
            list.Add("Diagonal stripe, SW to NE");
            list.Add("Radial, top-left corner");
            list.Add("Diagonal stripe, NW to SE");
            list.Add("Radial, bottom-left corner");
            list.Add("Cross");
            list.Add("Radial, bottom-right corner");
            list.Add("Diamond Box");
            list.Add("Radial, top-right corner");
            list.Add("Wedge, top");
            list.Add("Radial, top-left, bottom-right");
            list.Add("Wedge, right");
            list.Add("Radial, bottom-left, top-right");
            list.Add("Wedge, bottom");
            list.Add("Center radial, top");
            list.Add("Wedge, left");
            list.Add("Center radial, left");
            list.Add("V");
            list.Add("Center radial, bottom");
            list.Add("V, right");
            list.Add("Center radial, right");
            list.Add("V, inverted");
            list.Add("Box radial, right");
            list.Add("V, left");
            list.Add("Box radial, top");
            list.Add("Sawtooth, left");
            list.Add("Center radial, top, bottom");
            list.Add("Sawtooth, top");
            list.Add("Center radial, left, right");
            list.Add("Sawtooth, vertical");
            list.Add("Matrix, horizontal");
            list.Add("Sawtooth, horizontal");
            list.Add("Matrix, vertical");
            list.Add("Box");
            list.Add("Matrix, diagonal, top-left");
            list.Add("Diamond");
            list.Add("Matrix, diagonal, top-right");
            list.Add("Triangle, up");
            list.Add("Matrix, diagonal, bottom-right");
            list.Add("Triangle, right");
            list.Add("Matrix, diagonal, bottom-left");
            list.Add("Triangle, bottom");
            list.Add("Matrix, clockwise top-left");
            list.Add("Triangle, left");
            list.Add("Matrix, clockwise top-right");
            list.Add("Arrow head, up");
            list.Add("Matrix, clockwise bottom-right");
            list.Add("Arrow head, right");
            list.Add("Matrix, clockwise bottom-left");
            list.Add("Arrow head, down");
            list.Add("Matrix, anticlockwise top-left");
            list.Add("Arrow head, left");
            list.Add("Matrix, anticlockwise top-right");
            list.Add("Pentagon, up");
            list.Add("Matrix, anticlockwise bottom-right");
            list.Add("Pentagon, down");
            list.Add("Matrix, anticlockwise bottom-left");
            list.Add("Hexagon");
            list.Add("Matrix, vertical top-left, top-right");
            list.Add("Hexagon, rotated");
            list.Add("Matrix, vertical bottom-left, bottom-right");
            list.Add("Circle");
            list.Add("Matrix, vertical top-left, bottom-right");
            list.Add("Oval, horizontal");
            list.Add("Matrix, vertical bottom-left, top-right");
            list.Add("Oval, vertical");
            list.Add("Matrix, horizontal top-left, bottom-left");
            list.Add("Eye, horizontal");
            list.Add("Matrix, horizontal top-right, bottom-right");
            list.Add("Eye, vertical");
            list.Add("Matrix, horizontal top-left, bottom-right");
            list.Add("Rounded rectangle, horizontal");
            list.Add("Matrix, horizontal top-right, bottom-left");
            list.Add("Rounded rectangle, vertical");
            list.Add("Matrix, diagonal bottom-left, top-right");
            list.Add("4-point star");
            list.Add("Matrix, diagonal top-left, bottom-right");
            list.Add("4-point star");
            list.Add("Matrix, top double spiral");
            list.Add("6-point star");
            list.Add("Matrix, bottom double spiral");
            list.Add("Heart");
            list.Add("Matrix, left double spiral");
            list.Add("Keyhole");
            list.Add("Matrix, right double spiral");
            list.Add("Radial, 12 o'clock");
            list.Add("Matrix, quad spiral, top-bottom");
            list.Add("Radial, 3 o'clock");
            list.Add("Matrix, quad spiral, left-right");
            list.Add("Radial, 6 o'clock");
            list.Add("Waterfall, left");
            list.Add("Radial, 9 o'clock");
            list.Add("Waterfall, right");
            list.Add("Radial, 12 + 6 o'clock");
            list.Add("Waterfall, horizontal, left");
            list.Add("Radial, 3 + 9 o'clock");
            list.Add("Waterfall, horizontal, right");
            list.Add("Radial, 4-way");
            list.Add("Random mask");
            list.Add("Fade-In");
            list.Add("Fade-Out");
            // Sorting comes last so that all added names and any earlier entries end up in a
            // single alphabetical order.
            list.Sort();
        }

        /// <summary>
        /// Replaces the renderer every time it is called. The old one is disposed and set to null
        /// before the new one is made, so the previous instance is not left open.
        /// </summary>
        private void AddVideoRenderer()
        {
            if (dsMainScreen != null)
            {
                dsMainScreen.Dispose();
                dsMainScreen = null;
            }

            // The new renderer's type comes from rendererSettings.VideoRendererInternal, and it is
            // created against rendererParent, which may be null.
            dsMainScreen = DSVideoRendererBase.CreateRenderer(coreLogger, rendererSettings.VideoRendererInternal, rendererParent);
        }

        /// <summary>
        /// Applies the current display settings to the renderer. The property setters run in a
        /// fixed order, and the video handlers are attached only after all of them have run.
        /// </summary>
        private void ScreenParametersFill()
        {
            // Unlike AddVideoRenderer, this keeps a renderer that already exists and creates one
            // only when the field is null.
            if (dsMainScreen == null)
            {
                dsMainScreen = DSVideoRendererBase.CreateRenderer(coreLogger, rendererSettings.VideoRendererInternal, rendererParent);
            }

            // A default settings object is created here, so the rest of the method can read
            // Video_Renderer without null checks.
            if (Video_Renderer == null)
            {
                Video_Renderer = new VideoRendererSettingsBase();
            }

            // The event fires after Video_Renderer is known to be non-null and before its values
            // are copied. A handler that changes Video_Renderer therefore affects what the
            // renderer gets.
            rendererSettingsReady?.Invoke(this, new EventArgs());

            dsMainScreen.ForceRect = false;
            dsMainScreen.FlipHorizontal = Video_Renderer.Flip_Horizontal;
            dsMainScreen.FlipVertical = Video_Renderer.Flip_Vertical;

            // Deinterlace mode is set only when the renderer is the EVR subtype. Other renderer
            // types have no such property.
            if (dsMainScreen is DSVideoRendererEVR dsMainScreenEVR)
            {
                dsMainScreenEVR.DeinterlaceEVRMode = Video_Renderer.Deinterlace_EVR_Mode;
            }

            dsMainScreen.RotationAngle = Video_Renderer.RotationAngle;
            dsMainScreen.BackgroundColor = Video_Renderer.BackgroundColor;

            if (rendererParent != null)
            {
                dsMainScreen.Height = rendererParent.Height;
                dsMainScreen.Width = rendererParent.Width;

                // Reading Handle on a control without a handle would create one. This check leaves
                // handle creation to the control itself.
                if (rendererParent.IsHandleCreated)
                {
                    // WinForms expects a control's Handle to be read on the thread that owns the
                    // control. When the call comes from another thread, the assignment is
                    // marshalled there with a blocking Invoke.
                    if (rendererParent.InvokeRequired)
                    {
                        rendererParent.Invoke(new Action(() => { dsMainScreen.ScreenHandle = rendererParent.Handle; }));
                    }
                    else
                    {
                        dsMainScreen.ScreenHandle = rendererParent.Handle;
                    }
                }
                else
                {
                    // With no handle yet, the renderer gets a zero handle. An error is logged only
                    // when a renderer other than None has been requested.
                    dsMainScreen.ScreenHandle = IntPtr.Zero;

                    if (Video_Renderer.VideoRendererInternal != VFVideoRendererInternal.None)
                    {
                        coreLogger?.Error("Unable to allocate window handle.");
                    }
                }

                // Invalidate asks the parent to repaint, so the area under the newly bound
                // renderer is redrawn.
                rendererParent.Invalidate();
            }
            else
            {
                // Without a parent control, the renderer gets a zero size and a zero handle.
                dsMainScreen.Height = 0;
                dsMainScreen.Width = 0;
                dsMainScreen.ScreenHandle = IntPtr.Zero;
            }

            dsMainScreen.Stretch = Video_Renderer.StretchMode;
            dsMainScreen.ZoomRatio = Video_Renderer.Zoom_Ratio;
            dsMainScreen.ZoomShiftX = Video_Renderer.Zoom_ShiftX;
            dsMainScreen.ZoomShiftY = Video_Renderer.Zoom_ShiftY;

            if (dsMainScreen is DSVideoRendererVMR9 dsMainScreenVMR9)
            {
                // The deinterlace mode is passed as a string, so the renderer receives the enum
                // member's name, not its numeric value.
                dsMainScreenVMR9.DeinterlaceVMR9Mode = Video_Renderer.Deinterlace_VMR9_Mode.ToString();
                dsMainScreenVMR9.DeinterlaceVMR9UseDefault = Video_Renderer.Deinterlace_VMR9_UseDefault;
            }

            // Handlers are attached only after the size, handle and display options above have all
            // been set.
            AddVideoHandlers();
        }


        private void LoadWMInternalProfiles()
        {
            // Both lists are passed by ref, so SharedResources fills in or replaces the fields
            // directly.
            SharedResources.LoadWMInternalProfiles(ref wmvInternalProfilesNames, ref wmvInternalProfilesData);
        }

        /// <summary>
        /// Builds WMV8 profile entries by pairing the names and descriptions that come back from
        /// SharedResources by index.
        /// </summary>
        private void LoadWMSystemProfiles()
        {
            SharedResources.WMV8Profiles(out List<string> pNames, out List<string> pDesc);
            // When the two lists differ in length, the names and descriptions cannot be paired.
            // The method returns and wmv8ProfileList is left as it was.
            if (pNames.Count != pDesc.Count)
            {
                return;
            }

            // wmv8ProfileList is not cleared first, so these profiles are appended after any entries it
            // already holds.
            for (int i = 0; i < pNames.Count; i++)
            {
                var profi = new DSWMV8Profile
                {
                    Name = pNames[i],
                    Description = pDesc[i]
                };

                wmv8ProfileList.Add(profi);
            }

            // The fixed IDs are assigned by list position. Entry order therefore decides which ID
            // each profile receives.
            if (wmv8ProfileList.Count > 0)
            {
                wmv8ProfileList[0].ID = new Guid("FEEDBCDF-3FAC-4c93-AC0D-47941EC72C0B");
                wmv8ProfileList[1].ID = new Guid("AEE16DFA-2C14-4a2f-AD3F-A3034031784F");
                wmv8ProfileList[2].ID = new Guid("D66920C4-C21F-4ec8-A0B4-95CF2BD57FC4");
                wmv8ProfileList[3].ID = new Guid("5bdb5a0e-979e-47d3-9596-73b386392a55");
                wmv8ProfileList[4].ID = new Guid("D8722C69-2419-4b36-B4E0-6E17B60564E5");
                wmv8ProfileList[5].ID = new Guid("3DF678D9-1352-4186-BBF8-74F0C19B6AE2");
                wmv8ProfileList[6].ID = new Guid("254E8A96-2612-405c-8039-F0BF725CED7D");
                wmv8ProfileList[7].ID = new Guid("a2e300b4-c2d4-4fc0-b5dd-ecbd948dc0df");
                wmv8ProfileList[8].ID = new Guid("bbc75500-33d2-4466-b86b-122b201cc9ae");
                wmv8ProfileList[9].ID = new Guid("29b00c2b-09a9-48bd-ad09-cdae117d1da7");
                wmv8ProfileList[10].ID = new Guid("74d01102-e71a-4820-8f0d-13d2ec1e4872");
                wmv8ProfileList[11].ID = new Guid("c8c2985f-e5d9-4538-9e23-9b21bf78f745");
                wmv8ProfileList[12].ID = new Guid("931D1BEE-617A-4bcd-9905-CCD0786683EE");
                wmv8ProfileList[13].ID = new Guid("9227c692-ae62-4f72-a7ea-736062d0e21e");
                wmv8ProfileList[14].ID = new Guid("ec298949-639b-45e2-96fd-4ab32d5919c2");
                wmv8ProfileList[15].ID = new Guid("7ea3126d-e1ba-4716-89af-f65cee0c0c67");
                wmv8ProfileList[16].ID = new Guid("7E4CAB5C-35DC-45bb-A7C0-19B28070D0CC");
                wmv8ProfileList[17].ID = new Guid("60907F9F-B352-47e5-B210-0EF1F47E9F9D");
                wmv8ProfileList[18].ID = new Guid("5ee06be5-492b-480a-8a8f-12f373ecf9d4");
                wmv8ProfileList[19].ID = new Guid("09BB5BC4-3176-457f-8DD6-3CD919123E2D");
                wmv8ProfileList[20].ID = new Guid("1fc81930-61f2-436f-9d33-349f2a1c0f10");
                wmv8ProfileList[21].ID = new Guid("407b9450-8bdc-4ee5-88b8-6f527bd941f2");
                wmv8ProfileList[22].ID = new Guid("8c45b4c7-4aeb-4f78-a5ec-88420b9dadef");
                wmv8ProfileList[23].ID = new Guid("6e2a6955-81df-4943-ba50-68a986a708f6");
                wmv8ProfileList[24].ID = new Guid("3510a862-5850-4886-835f-d78ec6a64042");
                wmv8ProfileList[25].ID = new Guid("0f10d9d3-3b04-4fb0-a3d3-88d4ac854acc");
                wmv8ProfileList[26].ID = new Guid("048439ba-309c-440e-9cb4-3dcca3756423");
            }
        }

        /// <summary>
        /// Passes worker progress on to the public progress event. A new ProgressEventArgs is built
        /// that carries only the progress value.
        /// </summary>
        private void FEventWorker_OnProgressFF(object sender, ProgressEventArgs e)
        {
            if (progressEvent != null)
            {
                // Reports of zero or less are dropped, so subscribers see only positive progress
                // values.
                if (e.Progress > 0)
                {
                    progressEvent(this, new ProgressEventArgs(e.Progress));
                }
            }
        }

        /// <summary>
        /// Runs the regular progress handler with null arguments. Application.DoEvents pumps
        /// pending window messages both before and after the call, which lets the UI repaint and
        /// react around the progress update while this work runs on the UI thread.
        /// </summary>
        private void CallProgress()
        {
            Application.DoEvents();
            FEventWorker_OnProgress(null, null);
            Application.DoEvents();
        }
    }
}
