/*
 * Builds the video branch of a DirectShow filter graph one stage at a time: every stage takes its
 * input from the pin held in videoChainEndPin, and a stage that connects makes its own output pin
 * the new end. Crop and rotate both use a DSResize filter in different modes and update the
 * tracked frame size. The sample grabber passes frames to _DataGrabber_Buffer and sets up chroma
 * key and motion detection. Named custom filters are appended in list order. Because the stages
 * share engineFilterGraph, the chain-end pin and the width and height fields, the order of calls
 * fixes both the stage order and the frame size each stage is given.
 */
#region

using System;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using DirectShowLib;

#endregion

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddCropFilter()
        {
            this.cropFilter = new DSResize();

            // If Init fails the method returns with cropFilter assigned but nothing added, so the
            // chain end and the frame size stay as they were.
            if (!this.cropFilter.Init(this.engineFilterGraph))
            {
                return;
            }

            // The new stage's input is fed from the current end of the chain, held in videoChainEndPin.
            // That pin is released only after the connection has used it, and the stage's output
            // pin then becomes the new end.
            this.cropFilter.ConnectIn(this.engineFilterGraph, this.videoChainEndPin, false, false, null);

            if (this.videoChainEndPin != null)
            {
                Marshal.ReleaseComObject(this.videoChainEndPin);
                this.videoChainEndPin = null;
            }

            this.cropFilter.GetOut(out this.videoChainEndPin);

            if (this.cropFilter.InitIntf())
            {
                this.cropFilter.CropBottom = this.Video_Crop_Bottom;
                this.cropFilter.CropLeft = this.Video_Crop_Left;

                this.cropFilter.CropRight = this.Video_Crop_Right;
                this.cropFilter.CropTop = this.Video_Crop_Top;
                this.cropFilter.UseCrop = true;

                this.cropFilter.Mode = VFResizeMode.NearestNeighbor;

                // The source size is the size reaching this stage, which may already differ from
                // VideoWidth and VideoHeight.
                this.cropFilter.SrcWidth = this.currentVideoWidth;

                this.cropFilter.SrcHeight = this.currentVideoHeight;
                this.cropFilter.Update();

                // The size after cropping is taken from VideoWidth and VideoHeight, not from the
                // current size; for example, width 640 with left 10 and right 20 gives 610.
                this.currentVideoWidth = this.VideoWidth - this.Video_Crop_Right - this.Video_Crop_Left;

                this.currentVideoHeight = this.VideoHeight - this.Video_Crop_Top - this.Video_Crop_Bottom;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddRotateFilter()
        {
            // The same resize filter class as the crop stage, switched to rotation through
            // FilterMode before Init.
            this.rotateFilter = new DSResize
            {
                FilterMode = VFResizeFilterMode.Rotate,
            };

            if (!this.rotateFilter.Init(this.engineFilterGraph))
            {
                return;
            }

            this.rotateFilter.ConnectIn(this.engineFilterGraph, this.videoChainEndPin, false, false, null);

            if (this.videoChainEndPin != null)
            {
                Marshal.ReleaseComObject(this.videoChainEndPin);
                this.videoChainEndPin = null;
            }

            this.rotateFilter.GetOut(out this.videoChainEndPin);

            if (this.rotateFilter.InitIntf())
            {
                this.rotateFilter.RotateMode = this.Video_Rotation;
                this.rotateFilter.Update();

                // Quarter turns swap the frame axes, so 1280x720 becomes 720x1280. Only VideoWidth
                // and VideoHeight are swapped, so a crop computed after this call subtracts from
                // the swapped values.
                if (this.Video_Rotation == VFRotateMode.Rotate_90 || this.Video_Rotation == VFRotateMode.Rotate_270)
                {
                    var height = this.VideoHeight;
                    this.VideoHeight = this.VideoWidth;
                    this.VideoWidth = height;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateMotionDetector()
        {
            // AddSampleGrabber also checks this flag before calling, so the check here matters
            // only for other callers.
            if (!this.MotionDetection_Enabled)
            {
                return;
            }

            // MatrixX takes the matrix width and LinesY takes the matrix height.
            this.frameMotionDetector = new MFPMotionDetector
            {
                CHLColor = this.MotionDetection_Highlight_Color,
                CHLEnabled = this.MotionDetection_Highlight_Enabled,
                CHLThreshold = this.MotionDetection_Highlight_Threshold,
                CompareBlue = this.MotionDetection_Compare_Blue,
                CompareGreen = this.MotionDetection_Compare_Green,
                CompareGreyscale = this.MotionDetection_Compare_Greyscale,
                CompareRed = this.MotionDetection_Compare_Red,
                DropFrames = this.MotionDetection_DropFrames_Enabled,
                DropFramesThreshold = this.MotionDetection_DropFrames_Threshold,
                FrameInterval = this.MotionDetection_FrameInterval,
                MatrixX = this.MotionDetection_Matrix_Width,
                LinesY = this.MotionDetection_Matrix_Height,
            };

            this.frameMotionDetector.OnMotion += this.MotionDetector_OnMotion;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MotionDetector_OnMotion(object sender, MotionDetectionEventArgs e)
        {
            // Raises the detector's result again with this object as the sender, copying Level and
            // Matrix into new event args; with no subscribers nothing happens.
            this.onMotionHandlers?.Invoke(this, new MotionDetectionEventArgs(e.Level, e.Matrix));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSampleGrabber()
        {
            // The Init result is not checked, and the effects processor is created whether or not
            // the grabber's interface comes up.
            this.videoGrabberFilter = new DSSampleGrabber();
            this.videoGrabberFilter.Init(this.engineFilterGraph);
            this.mfpEffectsProcessor = new MFPVideoEffectsProcessor();

            if (this.videoGrabberFilter.InitIntf())
            {
                this.videoGrabberFilter.InitVideo(VFSampleGrabberMediaType.Primary);
                // The grabber is sized from the current size, which already includes any crop
                // applied earlier.
                this.videoGrabberFilter.Width = this.currentVideoWidth;

                this.videoGrabberFilter.Height = this.currentVideoHeight;

                this.videoGrabberFilter.OneShot = false;

                this.videoGrabberFilter.BufferSamples = true;
                this.videoGrabberFilter.ApplyMediaType();

                // Removing the handler before adding it keeps it to one subscription if this
                // method runs again.
                this.videoGrabberFilter.OnBufferCB -= this._DataGrabber_Buffer;
                this.videoGrabberFilter.OnBufferCB += this._DataGrabber_Buffer;
                this.videoGrabberFilter.MethodToCall = 1;

                this.videoGrabberFilter.FlipHorizontal = false;

                // Only a zero (success) result releases and replaces the chain end; on failure the
                // old end pin is kept, so later stages attach where the grabber would have gone.
                if (0 == this.videoGrabberFilter.ConnectIn(this.engineFilterGraph, this.videoChainEndPin, false, false, null))
                {
                    if (null != this.videoChainEndPin)
                    {
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }

                    this.videoGrabberFilter.GetOut(out this.videoChainEndPin);
                }
                else
                {
                    Cwrq9A2HZC.Error("Unable to connect video sample grabber");
                }

                // Parameters are applied whether or not the connection succeeded.
                this.videoGrabberFilter.ApplyParameters();
                this.videoGrabberFilter.Apply();
            }

            // Chroma key and motion detection are set up even when InitIntf fails, since these
            // checks sit outside that block.
            if (this.ChromaKey_Enabled)
            {
                this.prepareChromaKey();
            }

            if (this.MotionDetection_Enabled)
            {
                this.CreateMotionDetector();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddCustomFilters()
        {
            // Filters are appended in list order; an empty list adds nothing and leaves the chain
            // end as it was.
            for (int cnt = 0; cnt < this.videoFilterNames.Count; cnt++)
            {
                var vr = VisioForge.MediaFramework.FilterGraphTools.AddFilterByName(this.engineFilterGraph, FilterCategory.LegacyAmFilterCategory, this.videoFilterNames[cnt]);
                if (null != vr)
                {
                    DSHelper.GetPin(vr, PinDirection.Input, 1, out IPin plug_in);
                    // When no input pin is found, the loop moves on and the chain end stays
                    // unchanged, so the next filter connects to the same pin.
                    if (null == plug_in)
                    {
                        Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.sVtriytGOH());
                        continue;
                    }

                    // A nonzero result means the connection failed; this filter is skipped and the
                    // current end pin is kept for the next one.
                    var result = this.engineFilterGraph.Connect(this.videoChainEndPin, plug_in);
                    if (result != 0)
                    {
                        Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.Cfu1c9xQsv());
                        continue;
                    }

                    // The old end pin is released only after Connect has succeeded with it.
                    if (null != this.videoChainEndPin)
                    {
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }

                    DSHelper.GetPin(vr, PinDirection.Output, 1, out this.videoChainEndPin);

                    // If the filter has no output pin, the old end has already been released, so
                    // the chain end stays null for any later filter.
                    if (null == this.videoChainEndPin)
                    {
                        Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.P2vMaUGwg4());
                    }
                }
                else
                {
                    Cwrq9A2HZC.Error((string)GetCachedObject01());
                }
            }
        }
    }
}
