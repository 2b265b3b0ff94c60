/*
 * Builds the video part of the DirectShow capture graphs. AddVideo rebuilds the WMV writer from
 * the current WMV settings inside mainFilterGraph. It then connects the main video output pin to
 * it and, in multiple-stream picture-in-picture mode, each PIP source as well. AddVideoRenderer
 * resets the shared dsMainScreen, configures it through ApplyMainScreenSettings, and sets up
 * either a real renderer or a null renderer in filterGraph, depending on Mode. ConnectVBIRenderer
 * then reads dsMainScreen.dsVideoRenderer to attach the closed-caption output pin, so dsMainScreen
 * must exist before it runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;

using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Methods        

        /// <summary>
        /// Add video to the capture graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVideo()
        {
            LogGraphStep("WMV.AddVideo", "VideoCapture");

            // Apply WMV Settings again
            if (WMV_Custom_Video_SizeSameAsInput)
            {
                // When the output size follows the input, these values are overwritten before
                // being copied into the encoder. For example, a 1280x720 input gives 1280x720
                // output whatever custom size was set before.
                WMV_Custom_Video_Width = VideoInWidth;
                WMV_Custom_Video_Height = VideoInHeight;
            }

            try
            {
                // Any earlier writer is cleared and disposed so that only the new instance
                // remains. Exceptions during this teardown are swallowed, so a failed cleanup
                // still lets a fresh writer be built.
                if (wmvFileWriter != null)
                {
                    wmvFileWriter.Clear();
                    wmvFileWriter.Dispose();
                    wmvFileWriter = null;
                }
            }
            catch
            {
            }

            // Every WMV setting and profile list is copied onto a fresh encoder. AudioPresent
            // needs both an audio output pin and Audio_RecordAudio, while VideoPresent needs only
            // a video output pin.
            wmvFileWriter = new DSWMVEncoder()
                          {
                              Name = "WM Writer",
                              Filename = Output_Filename,
                              WMV_Custom_Audio_Codec = WMV_Custom_Audio_Codec,
                              WMV_Custom_Audio_Format = WMV_Custom_Audio_Format,
                              WMV_Custom_Audio_Mode = WMV_Custom_Audio_Mode,
                              WMV_Custom_Audio_PeakBitrate = WMV_Custom_Audio_PeakBitrate,
                              WMV_Custom_Audio_PeakBufferSize = WMV_Custom_Audio_PeakBufferSize,
                              WMV_Custom_Audio_LanguageID = WMV_Custom_Audio_LanguageID,
                              WMV_Custom_Audio_StreamPresent = WMV_Custom_Audio_StreamPresent,
                              WMV_Custom_Profile_Description = WMV_Custom_Profile_Description,
                              WMV_Custom_Profile_Language = WMV_Custom_Profile_Language,
                              WMV_Custom_Profile_Name = WMV_Custom_Profile_Name,
                              WMV_Custom_Video_Buffer_Size = WMV_Custom_Video_Buffer_Size,
                              WMV_Custom_Video_Buffer_UseDefault = WMV_Custom_Video_Buffer_UseDefault,
                              WMV_Custom_Video_Codec = WMV_Custom_Video_Codec,
                              WMV_Custom_Video_Bitrate = WMV_Custom_Video_Bitrate,
                              WMV_Custom_Video_FrameRate = WMV_Custom_Video_FrameRate,
                              WMV_Custom_Video_Height = WMV_Custom_Video_Height,
                              WMV_Custom_Video_KeyFrameInterval = WMV_Custom_Video_KeyFrameInterval,
                              WMV_Custom_Video_Mode = WMV_Custom_Video_Mode,
                              WMV_Custom_Video_PeakBitRate = WMV_Custom_Video_PeakBitRate,
                              WMV_Custom_Video_PeakBufferSizeSeconds = WMV_Custom_Video_PeakBufferSizeSeconds,
                              WMV_Custom_Video_Quality = WMV_Custom_Video_Quality,
                              WMV_Custom_Video_StreamPresent = WMV_Custom_Video_StreamPresent,
                              WMV_Custom_Video_SizeSameAsInput = WMV_Custom_Video_SizeSameAsInput,
                              WMV_Custom_Video_Smoothness = WMV_Custom_Video_Smoothness,
                              WMV_Custom_Video_TVSystem = WMV_Custom_Video_TVSystem,
                              WMV_Custom_Video_Width = WMV_Custom_Video_Width,
                              WMV_External_Profile_File_Name = WMV_External_Profile_File_Name,
                              WMV_External_Profile_Text       = WMV_External_Profile_Text,
                              WMV_Internal_Profile_Name = WMV_Internal_Profile_Name,
                              WMV_Mode        = WMV_Mode,
                              WMV_V8_Profile_Name = WMV_V8_Profile_Name,
                              WMVProfile = wmvProfile,
                              WMVInternalProfilesData = wmInternalProfileData,
                              WMVInternalProfilesNames = wmInternalProfileNames,
                              WMV8Profiles = wmv8ProfileList,
                              AudioPresent = ((_audioOutputPin != null) && Audio_RecordAudio),
                              VideoPresent = (_videoOutputPin != null),
                              InputVideoWidth = VideoInWidth,
                              InputVideoHeight = VideoInHeight
                          };

            // If Init fails, the method returns before applying parameters or connecting any pin,
            // and nothing is logged here.
            if (!wmvFileWriter.Init(mainFilterGraph))
            {
                return;
            }

            wmvFileWriter.ApplyParameters();

            // With no video pin there is nothing to connect, so the main-pin and PIP steps are
            // both skipped.
            if (!wmvFileWriter.VideoPresent)
            {
                return;
            }

            // A non-zero HRESULT is only logged and does not stop the method. On success the main
            // pin's COM reference is released and the field nulled, so later steps won't reuse it.
            if (wmvFileWriter.ConnectVideoIn(mainFilterGraph, _videoOutputPin) != 0)
            {
                _logger.Error("rendererwriter.Connect()");
            }
            else if (_videoOutputPin != null)
            {
                Marshal.ReleaseComObject(_videoOutputPin);
                _videoOutputPin = null;
            }

            // Extra streams are wired only in MultipleStreams PIP mode with at least one source;
            // in every other case the method ends here.
            if (PIP_Mode != VFPIPMode.MultipleStreams || pipSourceList.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < pipSourceList.Count; i++)
            {
                IPin pinin = pipSourceList[i].dsVideoOutputPin;
                // A new video input pin is requested from the writer for each source. A failed
                // connect is logged and the loop still moves on to the next source.
                IPin pinout = wmvFileWriter.GetPin(PinDirection.Input, MediaType.Video);
                if (mainFilterGraph.Connect(pinin, pinout) != 0)
                {
                    _logger.Error("Unable to connect PIP source to pin, PIP device index: " + i);
                }

                // Pins from capture-device PIP sources keep their reference here; pins from other
                // source types are released after the connect attempt.
                if (pinin != null && pipSourceList[i].SourceType != VFPIPSource.VideoCaptureDevice)
                {
                    Marshal.ReleaseComObject(pinin);
                    pinin = null;
                }

                // The writer pin obtained in this iteration is always released, whether or not the
                // connect succeeded.
                if (pinout != null)
                {
                    Marshal.ReleaseComObject(pinout);
                    pinout = null;
                }
            }
        }

        /// <summary>
        /// Add video renderer to the capture graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVideoRenderer()
        {
            LogGraphStep("AddVideoRenderer", "Main");

            // The renderer is reset and its settings reapplied before the mode check, so both
            // branches start from the current property values.
            ResetVideoRenderer();
            ApplyMainScreenSettings();

            if (Mode == VFVideoCaptureMode.VideoPreview ||
                Mode == VFVideoCaptureMode.VideoCapture ||
                Mode == VFVideoCaptureMode.ScreenPreview ||
                Mode == VFVideoCaptureMode.ScreenCapture ||
                Mode == VFVideoCaptureMode.IPPreview ||
                Mode == VFVideoCaptureMode.IPCapture ||
                Mode == VFVideoCaptureMode.DecklinkSourcePreview ||
                Mode == VFVideoCaptureMode.DecklinkSourceCapture)
            {
                // For these modes, the VideoWidth and VideoHeight that ApplyMainScreenSettings
                // took from the output size are replaced here by the input size.
                dsMainScreen.Renderer = Video_Renderer;
                dsMainScreen.VideoWidth = VideoInWidth;
                dsMainScreen.VideoHeight = VideoInHeight;

                // One pin is counted per PIP source, plus one when a closed-caption pin exists.
                // For example, 2 PIP sources and a CC pin give 3, which is passed to InitRenderer.
                int pinsCount = pipSourceList.Count;
                if (_videoInputDevice != null && _videoInputDevice.dsCCOutputPin != null)
                {
                    pinsCount++;
                }

                dsMainScreen.InitRenderer(filterGraph, pinsCount);
            }
            else if (_videoOutputPin != null)
            {
                // Other modes get a null renderer only when a video output pin exists; otherwise
                // no renderer is added at all.
                dsMainScreen.InitNullRenderer(filterGraph);
            }
        }

        /// <summary>
        /// Apply the main screen settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyMainScreenSettings()
        {
            if (dsMainScreen == null)
            {
                // The screen object is created once and then reused, so each call overwrites the
                // previous settings on the same instance.
                dsMainScreen = new DSScreen();
            }

            dsMainScreen.ForceRect = false;

            dsMainScreen.FlipHorizontal = Video_Renderer_Flip_Horizontal;
            dsMainScreen.FlipVertical = Video_Renderer_Flip_Vertical;
            dsMainScreen.RotationAngle = Video_Renderer_RotationAngle;
            dsMainScreen.BackgroundColor = Video_Renderer_BackgroundColor;

            // The window's size and handle are copied when a window exists; without one, the size
            // becomes 0x0 and the handle IntPtr.Zero.
            if (videoRendererWindow != null)
            {
                dsMainScreen.Height = videoRendererWindow.Height;
                dsMainScreen.Width = videoRendererWindow.Width;
                dsMainScreen.ScreenHandle = videoRendererWindow.Handle;
            }
            else
            {
                dsMainScreen.Height = 0;
                dsMainScreen.Width = 0;
                dsMainScreen.ScreenHandle = IntPtr.Zero;
            }

            // The boolean maps true to Stretch and false to Letterbox.
            dsMainScreen.Stretch = Video_Renderer_Stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
            dsMainScreen.ScreenLeft = mainScreenLeft;
            dsMainScreen.ScreenTop = mainScreenTop;
            dsMainScreen.RendererZOrder = mainScreenZOrder;
            dsMainScreen.DeinterlaceMode = Video_Renderer_Deinterlace_Mode;
            dsMainScreen.DeinterlaceUseDefault = Video_Renderer_Deinterlace_UseDefault;
            // These output dimensions stay in effect only for modes that AddVideoRenderer doesn't
            // override with the input size.
            dsMainScreen.VideoWidth = outputVideoWidth;
            dsMainScreen.VideoHeight = outputVideoHeight;
        }

        /// <summary>
        /// Connect the closed captioning output of the capture source to the video renderer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectVBIRenderer()
        {
            LogGraphStep("CheckAndConnectVBIRenderer", "Main");

            // With no input device or no CC pin, the method returns silently, leaving the renderer
            // pin counted for CC unused only when the pin is absent.
            if (_videoInputDevice == null || _videoInputDevice.dsCCOutputPin == null)
            {
                return;
            }

            IPin pinCCout = null;

            if (Debug_Mode)
            {
                _logger.Trace("Connecting CC output pin to video renderer.");
            }

            // The free input pin is taken from the renderer held by dsMainScreen. This is the
            // extra pin AddVideoRenderer counted when the CC output pin was present.
            pinCCout = GetFreePin(dsMainScreen.dsVideoRenderer, PinDirection.Input);

            if (pinCCout == null)
            {
                _logger.Error("Unable to get free input pin from video renderer for CC.");
            }
            else
            {
                // The connection is made in filterGraph, the same graph the renderer was
                // initialised in. A failed HRESULT is logged and not returned to the caller.
                int hr = filterGraph.Connect(_videoInputDevice.dsCCOutputPin, pinCCout);

                if (hr != 0)
                {
                    _logger.Error("Unable to connect video renderer to CC output pin.");
                }
            }
        }

        #endregion
    }
}
