using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#if !NO_OPENCL
using VisioForge.MediaFramework.OpenCL;
#endif

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.MediaFramework.AForge;
using VisioForge.Core.Custom;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// This object captures video and audio from different sources and supports preview and video capture.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int ValidateKey1(string key)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    string normalized = key.Replace("-", string.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                    long value;

                    try
                    {
                        value = Convert.ToInt64("0x" + normalized.Substring(0, 8), 16);
                    }
                    catch { return 3; }

                    string part = normalized.Substring(10, 2);

                    byte check = CharUtils.CalculateKeyByte(value, 1, 154, 161);
                    if (part != check.ToString("X2")) return 3;

                    part = normalized.Substring(12, 2);

                    check = CharUtils.CalculateKeyByte(value, 11, 242, 121);
                    if (part != check.ToString("X2")) return 3;

                    part = normalized.Substring(16, 2);

                    check = CharUtils.CalculateKeyByte(value, 13, 14, 211);
                    if (part != check.ToString("X2").ToUpper(System.Globalization.CultureInfo.InvariantCulture)) return 3;

                    part = normalized.Substring(18, 2);

                    check = CharUtils.CalculateKeyByte(value, 1, 131, 27);
                    if (part != check.ToString("X2").ToUpper(System.Globalization.CultureInfo.InvariantCulture)) return 3;

                    return 0;
                }
                else
                    return 1;
            }
            catch
            {
                return 1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int ValidateKey2(string key)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    string normalized = key.Replace("-", string.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                    long value;

                    try
                    {
                        value = Convert.ToInt32("0x" + normalized.Substring(0, 8), 16);
                    }
                    catch { return 3; }

                    string part = normalized.Substring(10, 2);

                    byte check = CharUtils.CalculateKeyByte(value, 1, 15, 161);
                    if (part != check.ToString("X2")) return 3;

                    part = normalized.Substring(12, 2);

                    check = CharUtils.CalculateKeyByte(value, 111, 22, 121);
                    if (part != check.ToString("X2")) return 3;

                    part = normalized.Substring(16, 2);

                    check = CharUtils.CalculateKeyByte(value, 131, 14, 211);
                    if (part != check.ToString("X2").ToUpper(System.Globalization.CultureInfo.InvariantCulture)) return 3;

                    part = normalized.Substring(18, 2);

                    check = CharUtils.CalculateKeyByte(value, 1, 13, 127);
                    if (part != check.ToString("X2").ToUpper(System.Globalization.CultureInfo.InvariantCulture)) return 3;

                    return 0;
                }
                else
                    return 1;
            }
            catch
            {
                return 1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int ValidateKey3(string key)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    string normalized = key.Replace("-", string.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                    long value;

                    try
                    {
                        value = Convert.ToInt32("0x" + normalized.Substring(0, 8), 16);
                    }
                    catch { return 3; }

                    string part = normalized.Substring(10, 2);

                    byte check = CharUtils.CalculateKeyByte(value, 12, 15, 161);
                    if (part != check.ToString("X2")) return 3;

                    part = normalized.Substring(12, 2);

                    check = CharUtils.CalculateKeyByte(value, 121, 22, 121);
                    if (part != check.ToString("X2")) return 3;

                    part = normalized.Substring(16, 2);

                    check = CharUtils.CalculateKeyByte(value, 131, 141, 211);
                    if (part != check.ToString("X2").ToUpper(System.Globalization.CultureInfo.InvariantCulture)) return 3;

                    part = normalized.Substring(18, 2);

                    check = CharUtils.CalculateKeyByte(value, 19, 13, 127);
                    if (part != check.ToString("X2").ToUpper(System.Globalization.CultureInfo.InvariantCulture)) return 3;

                    return 0;
                }
                else
                    return 1;
            }
            catch
            {
                return 1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int ValidateKey4(string key)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    string normalized = key.Replace("-", string.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                    long value;

                    try
                    {
                        value = Convert.ToInt64("0x" + normalized.Substring(0, 8), 16);
                    }
                    catch { return 3; }

                    string part = normalized.Substring(10, 2);

                    byte check = CharUtils.CalculateKeyByte(value, 12, 145, 161);
                    if (part != check.ToString("X2")) return 3;

                    part = normalized.Substring(12, 2);

                    check = CharUtils.CalculateKeyByte(value, 121, 242, 121);
                    if (part != check.ToString("X2")) return 3;

                    part = normalized.Substring(16, 2);

                    check = CharUtils.CalculateKeyByte(value, 141, 11, 211);
                    if (part != check.ToString("X2").ToUpper(System.Globalization.CultureInfo.InvariantCulture)) return 3;

                    part = normalized.Substring(18, 2);

                    check = CharUtils.CalculateKeyByte(value, 19, 143, 127);
                    if (part != check.ToString("X2").ToUpper(System.Globalization.CultureInfo.InvariantCulture)) return 3;

                    return 0;
                }
                else
                    return 1;
            }
            catch
            {
                return 1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSample_BufferCB(object sender, SampleGrabberBufferCBEventArgs e)
		{
			try
			{
				if (e.Buffer == IntPtr.Zero)
					return;

				if (audioGrabber.SampleRate == 0 || audioGrabber.Channels == 0)
					return;

				if (Audio_VUMeter_Enabled)
				{
					if (vuMeterFilter != null)
					{
						vuMeterFilter.ComputeFFT(e.Buffer, e.BufferLen);
					}
				}

				if (Audio_VUMeter_Pro_Enabled)
				{
					if (naAudioVUMeter != null)
					{
						naAudioVUMeter.ProcessFrame(new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen,
							audioGrabber.SampleRate,
							audioGrabber.Channels,
							audioGrabber.BitsPerSample, 1, e.SampleTime, e.AudioFormat));
					}
				}

				if (onAudioFrameBufferHandlers != null)
				{
					onAudioFrameBufferHandlers(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen,
						audioGrabber.SampleRate,
						audioGrabber.Channels,
						audioGrabber.BitsPerSample, 1, e.SampleTime, e.AudioFormat));
				}
			}
			catch
			{
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void VideoCaptureSlave_OnVideoFrameBuffer(object sender, VideoFrameBufferEventArgs2 e)
		{
#if !NO_OPENCL
			try
			{
				if (e.Buffer == IntPtr.Zero)
					return;

				if (Status == VFVideoCaptureStatus.Free)
					return;

				if (!this.OpenCL_Enabled)
					return;

				if (this.dsOpenCL == null)
					return;

				if (this.rgb32FrameBuffer == null || this.rgb32FrameBuffer.Length != e.BufferLen)
				{
					this.rgb32FrameBuffer = new byte[e.BufferLen];
				}

				Marshal.Copy(e.Buffer, rgb32FrameBuffer, 0, e.BufferLen);

				this.dsOpenCL.UploadToDevice(this.rgb32FrameBuffer, new Size(e.Width, e.Height));

				if (this.dsOpenCL.Effects.Count > 0)
				{
					this.dsOpenCL.ApplyEffects(this.rgb32FrameBuffer, e.Buffer, e.Width, e.Height);

					e.UpdateData = true;
				}
			}
			catch
			{
			}
#endif
		}

        /// <summary>
        /// Translate choise
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TranslatePinInternalHelper(string name, string device, out string outName, out string relatedName)
		{
			int index = crossBarOutputNames.IndexOf(device);

			outName = string.Empty;
			relatedName = string.Empty;

			if (index == -1)
				return;

			try
			{
				int related = crossBarOutputPinList[index].RelatedPinIndex;

				relatedName = crossBarOutputNames[related];

				related = -1;
				for (int i = 0; i < crossBarInputPinList.Count; i++)
				{
					if (crossBarInputPinList[i].Name == name)
					{
						related = crossBarInputPinList[i].RelatedPinIndex;

						break;
					}
				}

				if (related == -1)
					return;

				outName = crossBarInputPinList[related].Name;

			}
			catch { }
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			try
			{
				FreeAll(true);

				GC.SuppressFinalize(this);
			}
			catch
			{
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void FreeAll(bool onlyStopGraph)
		{
			Clear();

			try
			{
				wmvProfile = null;
			}
			catch { }

			try
			{
				wmv8ProfileList.Clear();
				wmv8ProfileList = null;
			}
			catch { }

			try
			{
				MultiScreen_Clear();
			}
			catch { }

			try
			{
				if (vfEventWorker != null)
				{
					vfEventWorker.OnDSEventCode -= OnDirectShowEvent;
					vfEventWorker.OnDeviceLost -= EventWindow_OnDeviceLost;
					vfEventWorker.Clear();
					vfEventWorker.Dispose();
					vfEventWorker = null;
				}
			}
			catch
			{
			}

			try
			{
				if (tempVideoCaptureSource != null)
				{
					tempVideoCaptureSource.Stop();
					tempVideoCaptureSource.Dispose();
					tempVideoCaptureSource = null;
				}
			}
			catch
			{
			}

			try
			{
				if (captureAudioEffects != null)
				{
					captureAudioEffects.Clear();
					captureAudioEffects.Dispose();
					captureAudioEffects = null;
				}
			}
			catch { }
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupMotionDetection()
        {
            NoteFeature("AddMotionDetector", "AForge");

            if (aforgeDetector != null)
            {
                aforgeDetector.Clean();
                aforgeDetector = null;
            }

            if (AForge_Motion_Detection_Enabled)
            {
                if (aforgeDetector == null)
                {
                    AFMotionDetector detector = new AFMotionDetector();

                    detector.DetectorType = this.AForge_Motion_Detection_DetectorType;
                    detector.DifferenceThreshold = this.AForge_Motion_Detection_DifferenceThreshold;

                    detector.GridHeight = AForge_Motion_Detection_GridHeight;
                    detector.GridWidth = AForge_Motion_Detection_GridWidth;
                    detector.HighlightColor = AForge_Motion_Detection_HighlightColor;
                    detector.HighlightMotionGrid = AForge_Motion_Detection_HighlightMotionGrid;
                    detector.HighlightMotionRegions = AForge_Motion_Detection_HighlightMotionRegions;
                    detector.KeepObjectsEdges = AForge_Motion_Detection_KeepObjectsEdges;
                    detector.MinObjectsHeight = AForge_Motion_Detection_MinObjectsHeight;
                    detector.MinObjectsWidth = AForge_Motion_Detection_MinObjectsWidth;
                    detector.MotionAmountToHighlight = AForge_Motion_Detection_MotionAmountToHighlight;
                    detector.ProcessorType = AForge_Motion_Detection_ProcessorType;
                    detector.SuppressNoise = this.AForge_Motion_Detection_SuppressNoise;

                    this.aforgeDetector = detector;

                    this.aforgeDetector.OnMotionDetection -= this.AForge_MotionDetection;
                    this.aforgeDetector.OnMotionDetection += this.AForge_MotionDetection;

                    this.aforgeDetector.Init();
                }
            }
        }

        /// <summary>
        /// Apply filters to image buffer
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyFilters(ref VideoFrameBufferEventArgs2 e)
        {
            if (aforgeDetector != null && AForge_Motion_Detection_Enabled)
				aforgeDetector.ProcessFrame(ref e);
        }

        /// <summary>
        /// Apply filters to sample grabber buffer
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyFilters(ref SampleGrabberBufferCBEventArgs e)
        {
            if (aforgeDetector != null && AForge_Motion_Detection_Enabled)
            {
                bool updateData = false;
                var frame = new VideoFrameBufferEventArgs2(e.Buffer, e.BufferLen, e.Width, e.Height, e.PixelFormat, (long)(e.SampleTime * 1000), (long)(e.SampleTime * 1000), ref updateData, string.Empty);
				aforgeDetector.ProcessFrame(ref frame);
            }
        }
    }
}
