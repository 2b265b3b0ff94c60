/*
 * Filters are spliced into a DirectShow filter graph by connecting each new filter to the current
 * output pin, releasing that pin, and storing the new filter's output pin in its place, so the
 * next filter added attaches downstream. The resize and rotate steps also set inputVideoWidth and
 * inputVideoHeight to the frame size their filter produces. When a renderer object exists and its
 * internal renderer is None, they also add a "Video Effects Dec" filter, replacing any earlier one
 * held in resizeRotateFilter. The sample grabbers subscribe buffer callbacks to receive audio or
 * video frames; the output grabber works on the usWafm8EBE graph and updates a pin passed by
 * reference.
 */
using global::VisioForge.MediaFramework.Interfaces;
using global::VisioForge.MediaFramework;
using global::VisioForge.MediaFramework.Classes;
using global::DirectShowLib;
using global::VisioForge.Shared.Helpers;
using global::VisioForge.Shared.MFP;
using global::VisioForge.Types;
using System;
using System.Runtime.InteropServices;

namespace VisioForge.Controls.VideoCapture
{
    //
    // Описание: Video capture core core library.
    //
    public partial class VideoCaptureCore : IVideoCaptureCore, System.IDisposable
    {
        /// <summary>
        /// Add video resize filter.
        /// </summary>
        private void AddVideoResize()
        {
            TrackFeature("AddVideoResize", "Main");
            resizeFilter = new DSResize(logger);

            // If Init fails, videoPin and the input size stay unchanged, but the method still goes
            // on to the renderer checks below.
            if (resizeFilter.Init(filterGraph))
            {
                resizeFilter.ConnectIn(filterGraph, videoPin, false, false, null);

                if (videoPin != null)
                {
                    // The upstream pin is released only after ConnectIn has used it; GetOut then
                    // makes videoPin the resize filter's output so later filters attach after the
                    // resize.
                    Marshal.ReleaseComObject(videoPin);
                    videoPin = null;
                }

                resizeFilter.GetOut(out videoPin);

                // Missing settings are replaced with default objects so the property copies below
                // cannot hit null; the fields stay non-null afterwards.
                if (Video_Crop == null)
                {
                    Video_Crop = new VideoCropSettings();
                }

                if (Video_Resize == null)
                {
                    Video_Resize = new VideoResizeSettings();
                }

                resizeFilter.CropBottom = Video_Crop.Bottom;
                resizeFilter.CropLeft = Video_Crop.Left;
                resizeFilter.CropRight = Video_Crop.Right;
                resizeFilter.CropTop = Video_Crop.Top;

                resizeFilter.Width = Video_Resize.Width;
                resizeFilter.Height = Video_Resize.Height;
                resizeFilter.LetterBox = Video_Resize.LetterBox;
                resizeFilter.Mode = Video_Resize.Mode;

                resizeFilter.SrcWidth = VideoInWidth;

                resizeFilter.SrcHeight = VideoInHeight;

                resizeFilter.Apply();

                // NearestNeighbor keeps the cropped source size, e.g. 640x480 with Left 10, Right
                // 10, Top 0, Bottom 20 gives 620x460; other modes report the requested Width and
                // Height, e.g. 1280x720.
                if (Video_Resize.Mode == VFResizeMode.NearestNeighbor)
                {
                    inputVideoWidth = (VideoInWidth - Video_Crop.Right - Video_Crop.Left);
                    inputVideoHeight = (VideoInHeight - Video_Crop.Top - Video_Crop.Bottom);
                }
                else
                {
                    inputVideoWidth = (Video_Resize.Width);
                    inputVideoHeight = (Video_Resize.Height);
                }
            }

            // The effects filter is added only when a renderer object exists, its internal
            // renderer is None and rotation is Rotate0; otherwise the resize output remains
            // videoPin.
            if (Video_Renderer == null)
            {
                return;
            }

            if (Video_Renderer.VideoRendererInternal != VFVideoRendererInternal.None)
            {
                return;
            }

            if (Video_Rotation != VFRotateMode.Rotate0)
            {
                return;
            }

            // Any previous effects filter is cleared and disposed first; errors are logged and
            // swallowed so graph building continues.
            try
            {
                if (resizeRotateFilter != null)
                {
                    resizeRotateFilter.ClearDLLCache();
                    resizeRotateFilter.Dispose();
                    resizeRotateFilter = null;
                }
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.Error(e.Message, e);
                }
            }

            resizeRotateFilter = new DSBaseFilter(logger);
            resizeRotateFilter.Name = "Video Effects Dec";

            // On failure resizeRotateFilter holds a new, unconnected filter and videoPin still
            // points at the earlier output.
            if (!resizeRotateFilter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFVideoEffectsPro))
            {
                return;
            }

            resizeRotateFilter.ConnectIn(filterGraph, videoPin, false, false, null);

            if (videoPin != null)
            {
                Marshal.ReleaseComObject(videoPin);
                videoPin = null;
            }

            resizeRotateFilter.GetOut(out videoPin);
        }

        /// <summary>
        /// Add rotate filter.
        /// </summary>
        private void AddRotate()
        {
            TrackFeature("AddVideoRotate", "Main");

            // A second resize instance in rotate mode is kept in resizeFilter2, so the crop/resize
            // filter in resizeFilter is not replaced.
            resizeFilter2 = new DSResize(logger);
            resizeFilter2.FilterMode = VFResizeFilterMode.Rotate;

            if (resizeFilter2.Init(filterGraph))
            {
                resizeFilter2.ConnectIn(filterGraph, videoPin, false, false, null);

                if (videoPin != null)
                {
                    Marshal.ReleaseComObject(videoPin);
                    videoPin = null;
                }

                resizeFilter2.GetOut(out videoPin);

                resizeFilter2.RotateMode = Video_Rotation;
                resizeFilter2.Apply();

                // Only quarter turns swap the dimensions, e.g. a 640x480 input gives width 480 and
                // height 640; Rotate180 leaves them as set earlier. The values come from
                // VideoInWidth and VideoInHeight, not from any resized size.
                if (Video_Rotation == VFRotateMode.Rotate270 || Video_Rotation == VFRotateMode.Rotate90)
                {
                    int height = VideoInHeight;
                    inputVideoHeight = VideoInWidth;
                    inputVideoWidth = height;
                }
            }

            // Same gate as in AddVideoResize, but with no rotation check, since rotation is being
            // applied here.
            if (Video_Renderer == null)
            {
                return;
            }

            if (Video_Renderer.VideoRendererInternal != VFVideoRendererInternal.None)
            {
                return;
            }

            try
            {
                if (resizeRotateFilter != null)
                {
                    resizeRotateFilter.ClearDLLCache();
                    resizeRotateFilter.Dispose();
                    resizeRotateFilter = null;
                }
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.Error(e.Message, e);
                }
            }

            resizeRotateFilter = new DSBaseFilter(logger);
            resizeRotateFilter.Name = "Video Effects Dec";

            if (!resizeRotateFilter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFVideoEffectsPro))
            {
                return;
            }

            resizeRotateFilter.ConnectIn(filterGraph, videoPin, false, false, null);

            if (videoPin != null)
            {
                Marshal.ReleaseComObject(videoPin);
                videoPin = null;
            }

            resizeRotateFilter.GetOut(out videoPin);
        }

        /// <summary>
        /// Add audio sample grabber filter.
        /// </summary>
        private void AddAudioSampleGrabber()
        {
            TrackFeature("AddAudioSampleGrabber", "Main");

            // Only PCM audio gets a grabber; for any other format nothing is added and
            // audioOutputPin is left as it is.
            if (!PinHelper.PinHaveThisType(audioOutputPin, MediaType.Audio, MediaSubType.PCM, false))
            {
                return;
            }

            audioGrabber = new DSSampleGrabber(logger);
            audioGrabber.Name = "Audio Sample Grabber";
            audioGrabber.Init(filterGraph);

            audioGrabber.GrabberMediaType = VFSampleGrabberMediaType.Audio;

            audioGrabber.OneShot = false;
            audioGrabber.BufferSamples = true;

            audioGrabber.SetMediaType(null);

            // Removing before adding keeps the handler from being subscribed twice if this grabber
            // already has it attached.
            audioGrabber.OnBufferCB -= AudioFrameCB1;
            audioGrabber.OnBufferCB += AudioFrameCB1;

            audioGrabber.MethodToCall = 1;
            audioGrabber.MediaTypeFilled = false;

            // A nonzero result means the connection failed; audioOutputPin is then kept, so later
            // filters connect to the original pin.
            int ock = audioGrabber.ConnectIn(filterGraph, audioOutputPin, false, false, null);

            if (ock != 0)
            {
                if (logger != null)
                {
                    logger.Error(Resources.Resources.Unable_to_connect_audio_sample_grabber);
                }
            }
            else
            {
                if (audioOutputPin != null)
                {
                    Marshal.ReleaseComObject(audioOutputPin);
                    audioOutputPin = null;
                }

                audioGrabber.GetOut(out audioOutputPin);
            }

            // Parameters and media type are applied whether or not the connection succeeded.
            audioGrabber.ApplyParameters();
            audioGrabber.FillMediaType();
        }

        /// <summary>
        /// Add video sample grabber filter.
        /// </summary>
        private void AddVideoSampleGrabber()
        {
            TrackFeature("AddVideoSampleGrabber.Video", "Main");

            videoGrabber = new DSSampleGrabber(logger);
            videoGrabber.Name = "Video Sample Grabber";
            videoGrabber.Init(filterGraph);

            // The effects processor for grabbed frames is created only when this option is set.
            if (Video_Sample_Grabber_UseForVideoEffects)
            {
                sampleGrabberEffectsProcessor = new MFPVideoEffectsProcessor(logger);
            }

            videoGrabber.GrabberMediaType = VFSampleGrabberMediaType.Video;
            // The grabber is given the capture input size, not the inputVideoWidth and
            // inputVideoHeight that resize or rotate may have changed.
            videoGrabber.Width = VideoInWidth;
            videoGrabber.Height = VideoInHeight;

            videoGrabber.OneShot = false;
            videoGrabber.BufferSamples = true;

            videoGrabber.SetMediaType(null);

            videoGrabber.OnBufferCB -= VideoFrameBufferCB24SG;
            videoGrabber.OnBufferCB += VideoFrameBufferCB24SG;

            videoGrabber.MethodToCall = 1;
            videoGrabber.MediaTypeFilled = false;
            videoGrabber.SourceStream = VFVideoStreamType.Video;

            // On failure videoPin keeps pointing at the upstream pin, and parameters are still
            // applied below.
            int ock = videoGrabber.ConnectIn(filterGraph, videoPin, false, false, null);

            if (ock != 0)
            {
                if (logger != null)
                {
                    logger.Error("Unable to connect video sample grabber");
                }
            }
            else
            {
                if (videoPin != null)
                {
                    global::VisioForge.Shared.ComHelper.ReleaseComObject(videoPin);
                    videoPin = null;
                }

                videoGrabber.GetOut(out videoPin);
            }

            videoGrabber.ApplyParameters();
            videoGrabber.FillMediaType();

            // Motion detection is added after the grabber, so it connects to the grabber's output
            // pin when that connection succeeded.
            if (Motion_Detection != null)
            {
                AddMotionDetection();
            }
        }

        /// <summary>
        /// Add video sample grabber output filter.
        /// </summary>
        /// <param name="videoPin"></param>
        private void AddVideoSampleGrabberOutput(ref IPin videoPin)
        {
            // The ref parameter hides the videoPin field, so this method updates the caller's pin
            // variable, which belongs to the usWafm8EBE graph rather than filterGraph.
            TrackFeature("AddVideoSampleGrabberOutput.Video", "Main");

            videoEffects = new DSVideoEffectsPro(logger);
            videoEffects.Name = "Video Sample Grabber (Output)";

            // On init failure nothing is connected and the caller's pin is unchanged.
            if (!videoEffects.Init(usWafm8EBE))
            {
                if (logger != null)
                {
                    logger.Error("Unable to create video sample grabber (Output).");
                }

                return;
            }

            outputGrabberEffectsProcessor = new MFPVideoEffectsProcessor(logger);

            videoEffects.SetEnabled(false, false, false, true, false);

            // The same handler as the input video grabber receives these frames, so both grabbers
            // deliver to VideoFrameBufferCB24SG.
            videoEffects.OnBufferEvent24SG -= VideoFrameBufferCB24SG;
            videoEffects.OnBufferEvent24SG += VideoFrameBufferCB24SG;

            videoEffects.SampleGrabberStreamType = VFVideoStreamType.All;

            int ock = videoEffects.ConnectIn(usWafm8EBE, videoPin, false, false, null);

            // On a failed connection the method returns with the caller's pin unchanged, although
            // outputGrabberEffectsProcessor has already been created.
            if (ock != 0)
            {
                if (logger != null)
                {
                    logger.Error("Unable to connect video sample grabber (Output).");
                }

                return;
            }

            if (videoPin != null)
            {
                Marshal.ReleaseComObject(videoPin);
                videoPin = null;
            }

            // The caller's pin now refers to this filter's output, so whatever the caller connects
            // next follows the output grabber.
            videoEffects.GetOut(out videoPin);
        }
    }
}
