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
            this.pHC9micXMF = new DSResize();

            // If Init fails, the chain end and the stored sizes stay unchanged.
            if (!this.pHC9micXMF.Init(this.engineFilterGraph))
            {
                return;
            }

            // The new stage's input is fed from the current end of the chain, held in videoChainEndPin.
            // That pin is released only after the connection has used it, and the stage's output
            // pin then becomes the new end.
            this.pHC9micXMF.ConnectIn(this.engineFilterGraph, this.videoChainEndPin, false, false, null);

            if (this.videoChainEndPin != null)
            {
                Marshal.ReleaseComObject(this.videoChainEndPin);
                this.videoChainEndPin = null;
            }

            this.pHC9micXMF.GetOut(out this.videoChainEndPin);

            if (this.pHC9micXMF.InitIntf())
            {
                this.pHC9micXMF.CropBottom = this.Video_Crop_Bottom;
                this.pHC9micXMF.CropLeft = this.Video_Crop_Left;

                this.pHC9micXMF.CropRight = this.Video_Crop_Right;
                this.pHC9micXMF.CropTop = this.Video_Crop_Top;
                this.pHC9micXMF.UseCrop = true;

                this.pHC9micXMF.Mode = VFResizeMode.NearestNeighbor;

                // SrcWidth and SrcHeight take the size from before the crop. The cropped size is
                // stored only after Update.
                this.pHC9micXMF.SrcWidth = this.vckqxJf1CD;

                this.pHC9micXMF.SrcHeight = this.te7qX5NFmV;
                this.pHC9micXMF.Update();

                // The cropped size comes from the full frame size, not the earlier value. For
                // example, 1920 wide with Left 100 and Right 20 gives 1800. These fields change
                // only when InitIntf succeeds.
                this.vckqxJf1CD = this.VideoWidth - this.Video_Crop_Right - this.Video_Crop_Left;

                this.te7qX5NFmV = this.VideoHeight - this.Video_Crop_Top - this.Video_Crop_Bottom;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddRotateFilter()
        {
            this.MUN96bxULQ = new DSResize
            {
                FilterMode = VFResizeFilterMode.Rotate,
            };

            if (!this.MUN96bxULQ.Init(this.engineFilterGraph))
            {
                return;
            }

            this.MUN96bxULQ.ConnectIn(this.engineFilterGraph, this.videoChainEndPin, false, false, null);

            if (this.videoChainEndPin != null)
            {
                Marshal.ReleaseComObject(this.videoChainEndPin);
                this.videoChainEndPin = null;
            }

            this.MUN96bxULQ.GetOut(out this.videoChainEndPin);

            if (this.MUN96bxULQ.InitIntf())
            {
                this.MUN96bxULQ.RotateMode = this.Video_Rotation;
                this.MUN96bxULQ.Update();

                // Only quarter turns swap the stored size, so 1920x1080 becomes 1080x1920. Later
                // stages read VideoWidth and VideoHeight.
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
            // When motion detection is disabled, no detector is created and nothing is subscribed.
            if (!this.MotionDetection_Enabled)
            {
                return;
            }

            this.w309eoInkc = new MFPMotionDetector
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

            this.w309eoInkc.OnMotion += this.MotionDetector_OnMotion;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MotionDetector_OnMotion(object sender, MotionDetectionEventArgs e)
        {
            // The event is raised again with this object as sender and new arguments. When there
            // are no subscribers, nothing happens.
            this.chFJXgnwSF?.Invoke(this, new MotionDetectionEventArgs(e.Level, e.Matrix));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSampleGrabber()
        {
            this.D7M945QVA3 = new DSSampleGrabber();
            this.D7M945QVA3.Init(this.engineFilterGraph);
            this.aORqMaIkmJ = new MFPVideoEffectsProcessor();

            if (this.D7M945QVA3.InitIntf())
            {
                this.D7M945QVA3.InitVideo(VFSampleGrabberMediaType.Primary);
                // The grabber takes the size held in these fields. After AddCropFilter has run,
                // that is the cropped size.
                this.D7M945QVA3.Width = this.vckqxJf1CD;

                this.D7M945QVA3.Height = this.te7qX5NFmV;

                this.D7M945QVA3.OneShot = false;

                this.D7M945QVA3.BufferSamples = true;
                this.D7M945QVA3.ApplyMediaType();

                // Removing the handler before adding it keeps it to a single subscription if this
                // method runs again.
                this.D7M945QVA3.OnBufferCB -= this._DataGrabber_Buffer;
                this.D7M945QVA3.OnBufferCB += this._DataGrabber_Buffer;
                this.D7M945QVA3.MethodToCall = 1;

                this.D7M945QVA3.FlipHorizontal = false;

                // A zero result means the connection succeeded. On failure the previous chain end
                // is kept, and the grabber's parameters are still applied.
                if (0 == this.D7M945QVA3.ConnectIn(this.engineFilterGraph, this.videoChainEndPin, false, false, null))
                {
                    if (null != this.videoChainEndPin)
                    {
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }

                    this.D7M945QVA3.GetOut(out this.videoChainEndPin);
                }
                else
                {
                    Cwrq9A2HZC.Error("Unable to connect video sample grabber");
                }

                this.D7M945QVA3.ApplyParameters();
                this.D7M945QVA3.Apply();
            }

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
            // Each name is looked up among legacy DirectShow filters. A filter that is missing,
            // has no input pin, or fails to connect is logged and skipped. The chain end is left
            // as it was, so the next filter connects to the same pin.
            for (int cnt = 0; cnt < this.hqUqPdIoBW.Count; cnt++)
            {
                var vr = VisioForge.MediaFramework.FilterGraphTools.AddFilterByName(this.engineFilterGraph, FilterCategory.LegacyAmFilterCategory, this.hqUqPdIoBW[cnt]);
                if (null != vr)
                {
                    DSHelper.GetPin(vr, PinDirection.Input, 1, out IPin plug_in);
                    if (null == plug_in)
                    {
                        Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.sVtriytGOH());
                        continue;
                    }

                    var result = this.engineFilterGraph.Connect(this.videoChainEndPin, plug_in);
                    if (result != 0)
                    {
                        Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.Cfu1c9xQsv());
                        continue;
                    }

                    if (null != this.videoChainEndPin)
                    {
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }

                    DSHelper.GetPin(vr, PinDirection.Output, 1, out this.videoChainEndPin);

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
