/*
 * Per-frame video hooks for the player, plus motion-detector setup, settings saving and
 * frame-cache release. Two sample-grabber handlers receive a native frame pointer and may stamp an
 * overlay image, run effects, motion detection and flips, then copy the frame into a reused
 * managed buffer and raise up to five frame events (managed buffer, pointer, Bitmap, raw buffer,
 * 32-bit buffer). When a subscriber sets UpdateData, its changes are copied back into the native
 * frame so they reach the rest of the pipeline. ManagedBuffer, drawingImage_, buffer32 and
 * pConvertedFrame are kept across frames and reallocated only when the frame size or format
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Tools;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.MediaPlayer
{
	public sealed partial class MediaPlayerSlave : IDisposable
	{
		/// <summary>
		/// Builds the detector from the MotionDetection_* settings only when detection is enabled;
		/// otherwise MotionDetector is left as it was, and DetectMotion does nothing while it is
		/// null. Motion reports arrive through motionDetector_OnMotion.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeMotionDetector()
		{
			if (!this.MotionDetection_Enabled)
			{
				return;
			}

			this.MotionDetector = new MFPMotionDetector
			{
				CHLColor = this.MotionDetection_Highlight_Color,
				CHLEnabled = this.MotionDetection_Highlight_Enabled,
				CHLThreshold = this.MotionDetection_Highlight_Threshold,
				CompareBlue = this.MotionDetection_Compare_Blue,
				CompareGreen = this.MotionDetection_Compare_Green,
				CompareGreyscale = this.MotionDetection_Compare_Greyscale,
				CompareRed = this.MotionDetection_Compare_Red,
				DropFramesEnabled = this.MotionDetection_DropFrames_Enabled,
				DropFramesThreshold = this.MotionDetection_DropFrames_Threshold,
				FrameInterval = this.MotionDetection_FrameInterval,
				LinesX = this.MotionDetection_Matrix_Width,
				LinesY = this.MotionDetection_Matrix_Height
			};
			this.MotionDetector.OnMotion += new EventHandler<MotionDetectionEventArgs>(this.motionDetector_OnMotion);
		}

		/// <summary>
		/// Runs FrameProcessor in place on the frame. It uses VideoInWidth and VideoInHeight, so
		/// the callers set those from the current frame first. Any exception is swallowed so one
		/// failing frame does not abort the callback.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void VideoProcessVideoEffects(IntPtr data)
		{
			try
			{
				if (this.FrameProcessor != null)
				{
					this.FrameProcessor.Process(data, this.VideoInWidth, this.VideoInHeight);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same pattern as the effects step: detection reads the frame at VideoInWidth by
		/// VideoInHeight, and exceptions are dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DetectMotion(IntPtr data)
		{
			try
			{
				if (this.MotionDetector != null)
				{
					this.MotionDetector.DetectMotion(data, this.VideoInWidth, this.VideoInHeight);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Posted through ParentControl.BeginInvoke when the incoming frame size changes, so the
		/// renderer refresh runs on the control's thread rather than on the grabber thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ScreenUpdateDelegateMethod()
		{
			if (this.IVMR9Windowless != null)
			{
				this.Video_Renderer_Update();
			}
		}

		/// <summary>
		/// Re-raises the detector's report with the player as sender, copying the detection level
		/// and matrix into new event args.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void motionDetector_OnMotion(object Sender, MotionDetectionEventArgs e)
		{
			if (this.OnMotion == null)
			{
				return;
			}
			this.OnMotion(this, new MotionDetectionEventArgs(e.DetectionLevel, e.Matrix));
		}

		/// <summary>
		/// Handler whose frames carry their own pixel format and timestamps. Processing order is:
		/// overlay, FrameProcessor, timed effects, vertical flip, managed copy, and then the
		/// events.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SampleGrabber1_OnVideoFrameBuffer2(object Sender, VideoFrameBufferEventArgs2 e)
		{
			bool updated = false;
			VideoFrameBitmapEventArgs e2 = null;
			try
			{
				if (e.Buffer == IntPtr.Zero)
				{
					return;
				}
				int width;
				this.VideoInWidth = (width = e.Width);
				int height;
				this.VideoInHeight = (height = e.Height);
				PixelFormat pixelFormat;
				this.imagePixelFormat = (pixelFormat = e.PixelFormat);
				// The overlay image is drawn at offset 120,30 only while m_percent is positive.
				if (this.m_percent > 0)
				{
					MFP.Draw_RGB32OnRGB32(this.img, 120, 30, e.Buffer, width, height, 0, 0);
				}

				if (this.FrameProcessor != null)
				{
					this.VideoProcessVideoEffects(e.Buffer);
				}

				if (this.MediaBlocksVideoEffect != null && this.Video_Effects_Enabled)
				{
					for (int num = 0; num < this.MediaBlocksVideoEffect_Items.Count; num++)
					{
						if (this.MediaBlocksVideoEffect_Items[num].Enabled)
						{
							// An item applies when its window, scaled by 10000 to frame-timestamp
							// units, covers the whole frame interval, or when both its times are
							// 0, which means always. For example, items 1000..3000 become
							// 10,000,000..30,000,000, and a frame 15,000,000..15,400,000
							// qualifies.
							if (((long)this.MediaBlocksVideoEffect_Items[num].StartTime * 10000L <= e.StartTime && (long)this.MediaBlocksVideoEffect_Items[num].StopTime * 10000L >= e.StopTime) || (this.MediaBlocksVideoEffect_Items[num].StartTime == 0 && this.MediaBlocksVideoEffect_Items[num].StopTime == 0))
							{
								try
								{
									// The frame start is divided by 10000 to bring it back onto
									// the item's time scale.
									this.MediaBlocksVideoEffect.Process(e.Buffer, width, height, this.MediaBlocksVideoEffect_Items[num], (int)(e.StartTime / 10000L));
								}
								catch
								{
									// A failing effect is logged and skipped, so the remaining
									// items still run.
									this.logger.Error(string.Concat("Unable to apply video effect: ", this.MediaBlocksVideoEffect_Items[num].Type.ToString()));
								}
							}
						}
					}
				}

				// The flip comes after the effects and before the managed copy, so every
				// subscriber sees the flipped frame.
				this.FlipVerticalIfRequired(ref e);

				// Reallocated only when the length changes. The same array is reused and
				// overwritten on every frame.
				if (this.ManagedBuffer == null || this.ManagedBuffer.Length != e.BufferLen)
				{
					this.ManagedBuffer = new byte[e.BufferLen];
				}

				Marshal.Copy(e.Buffer, this.ManagedBuffer, 0, e.BufferLen);

				// The capture target is fed the processed frame before the no-subscriber early
				// return, so it receives frames even with no event handlers.
				if (this.m_capture != null)
				{
					this.m_capture.SetNewFrame(this.ManagedBuffer, width, height);
				}

				if (this.VideoFrameBitmap == null && this.VideoFrameBuffer == null && this.VideoFrameBufferRaw == null && this.VideoFrameBufferPointer == null && this.VideoFrameBuffer32 == null)
				{
					return;
				}

				if (this.VideoFrameBuffer != null)
				{
					bool flag2 = false;
					VideoFrameBufferEventArgs videoFrameBufferEventArgs = new VideoFrameBufferEventArgs(ref this.ManagedBuffer, width, height, pixelFormat, e.StartTime, e.StopTime, ref flag2, string.Empty);
					this.VideoFrameBuffer(this, videoFrameBufferEventArgs);
					// The handler's edits are written back to the native frame only when it asks
					// for that through UpdateData.
					if (videoFrameBufferEventArgs.UpdateData)
					{
						Marshal.Copy(this.ManagedBuffer, 0, e.Buffer, e.BufferLen);
					}
				}

				if (this.VideoFrameBufferPointer != null)
				{
					bool flag3 = false;
					// The pointer event exposes the native buffer itself, so edits land in place
					// and no copy-back is needed.
					VideoFrameBufferEventArgs2 videoFrameBufferEventArgs2 = new VideoFrameBufferEventArgs2(e.Buffer, e.BufferLen, width, height, pixelFormat, e.StartTime, e.StopTime, ref flag3, string.Empty);
					this.VideoFrameBufferPointer(this, videoFrameBufferEventArgs2);
				}

				if (this.VideoFrameBitmap != null)
				{
					try
					{
						// The Bitmap is recreated only when the width, height or pixel format
						// differs from the previous frame.
						if (this.drawingImage_ == null || this.drawingImage_.Width != width || this.drawingImage_.Height != height || this.drawingImage_.PixelFormat != pixelFormat)
						{
							if (this.drawingImage_ != null)
							{
								this.drawingImage_.Dispose();
								this.drawingImage_ = null;
							}

							this.drawingImage_ = new Bitmap(width, height, pixelFormat);
						}

						ImageHelper.IntPtrToBitmap(e.Buffer, width, height, pixelFormat, ref this.drawingImage_);
						updated = false;
						e2 = new VideoFrameBitmapEventArgs(ref this.drawingImage_, ref updated, e.StartTime, e.StopTime, string.Empty);
						this.VideoFrameBitmap(this, e2);
						if (e2.UpdateData)
						{
							ImageHelper.BitmapToIntPtr(this.drawingImage_, e.Buffer, width, height, pixelFormat);
						}
					}
					catch (Exception eb)
					{
						if (this.Debug_Mode)
						{
							this.logger.Error(string.Concat(MethodBase.GetCurrentMethod().Name + ": ", eb.Message));
						}
					}
				}

				if (this.VideoFrameBufferRaw != null)
				{
					// The buffer is copied again from the native frame so that the raw event sees
					// any changes made by the earlier handlers.
					Marshal.Copy(e.Buffer, this.ManagedBuffer, 0, e.BufferLen);
					bool flag4 = false;
					VideoFrameBufferEventArgs videoFrameBufferEventArgs3 = new VideoFrameBufferEventArgs(ref this.ManagedBuffer, width, height, pixelFormat, e.StartTime, e.StopTime, ref flag4, string.Empty);
					this.VideoFrameBufferRaw(this, videoFrameBufferEventArgs3);
					if (videoFrameBufferEventArgs3.UpdateData)
					{
						Marshal.Copy(this.ManagedBuffer, 0, e.Buffer, e.BufferLen);
					}
				}

				if (this.VideoFrameBuffer32 != null)
				{
					// The 32-bit buffer holds 4 bytes per pixel; for example, 640x480 needs
					// 1,228,800 bytes. The unmanaged conversion buffer is freed and reallocated to
					// the same size whenever that size changes.
					if (this.buffer32 == null || this.buffer32.Length != width * height * 4)
					{
						this.buffer32 = new byte[width * height * 4];
					}

					if (this.pConvertedFrame == IntPtr.Zero || this.convertedFrameBufferSize != width * height * 4)
					{
						if (this.pConvertedFrame != IntPtr.Zero)
						{
							Marshal.FreeCoTaskMem(this.pConvertedFrame);
						}

						this.convertedFrameBufferSize = width * height * 4;
						this.pConvertedFrame = Marshal.AllocCoTaskMem(this.convertedFrameBufferSize);
					}

					// The frame is converted into unmanaged memory and then copied to the managed
					// array. If the handler updates it, the reverse path copies it back and
					// converts it down to 24-bit into the native frame.
					this.ConvertRGBtoRGB32(e.Buffer, this.pConvertedFrame, width, height);
					Marshal.Copy(this.pConvertedFrame, this.buffer32, 0, this.convertedFrameBufferSize);

					if (this.VideoFrameBuffer32 != null)
					{
						bool flag5 = false;
						VideoFrameBufferEventArgs videoFrameBufferEventArgs4 = new VideoFrameBufferEventArgs(ref this.buffer32, width, height, PixelFormat.Format32bppArgb, e.StartTime, e.StopTime, ref flag5, string.Empty);
						this.VideoFrameBuffer32(this, videoFrameBufferEventArgs4);
						if (videoFrameBufferEventArgs4.UpdateData)
						{
							Marshal.Copy(this.buffer32, 0, this.pConvertedFrame, this.convertedFrameBufferSize);
							this.ConvertRGB32toRGB24(this.pConvertedFrame, e.Buffer, width, height);
						}
					}
				}
			}
			catch (Exception ec)
			{
				// Any other failure is logged with its stack trace, and the frame continues
				// unchanged from the point of failure.
				this.logger.Error(string.Concat("Frame event crash: ", ec.Message, " | ", ec.StackTrace));
			}
		}

		/// <summary>
		/// Handler for 24-bit RGB frames. It skips null buffers, zero-sized frames and frames
		/// arriving while the player is paused. The sample time in seconds is turned into
		/// milliseconds, so 2.5 s becomes 2500.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SampleGrabber_OnBufferCB(object Sender, SampleGrabberBufferCBEventArgs e)
		{
			bool updated = false;
			VideoFrameBitmapEventArgs e2 = null;
			try
			{
				if (e.Buffer == IntPtr.Zero || this.Status == VFMediaPlayerStatus.Pause || e.Width == 0 || e.Height == 0)
				{
					return;
				}
				int width = this.VideoInWidth = this.FrameWidth = e.Width;
				int height = this.VideoInHeight = this.FrameHeight = e.Height;
				PixelFormat pixelFormat;
				this.imagePixelFormat = (pixelFormat = PixelFormat.Format24bppRgb);
				// Offset set-up spans two frames. The first stores globalTimeStart, and a later
				// frame sets startTime to the gap from it. For example, 10.00 s then 10.04 s gives
				// globalTimeStart 10000 and startTime 40. While startTime computes to 0, it is
				// retried on later frames.
				if (this.startTime == 0)
				{
					if (this.globalTimeStart == 0)
					{
						this.globalTimeStart = (int)(e.SampleTime * 1000.0);
					}
					else
					{
						this.startTime = (int)(e.SampleTime * 1000.0) - this.globalTimeStart;
					}
				}

				long num2 = (long)(e.SampleTime * 1000.0);
				// This start-plus-offset value is passed as the event stop time.
				long num3 = num2 + this.startTime;
				if (this.ManagedBuffer == null || this.ManagedBuffer.Length != e.BufferLen)
				{
					this.ManagedBuffer = new byte[e.BufferLen];
				}

				// The frame is flipped here and flipped again just before returning, so all
				// processing and events work on the flipped orientation. The native frame is
				// passed on in its original orientation unless a step fails in between.
				MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

				// Renderer dimensions are synced on a size change, and the redraw is posted to the
				// UI thread.
				if (this.IVMR9Windowless != null && (this.IVMR9Windowless.VideoInWidth != width || this.IVMR9Windowless.VideoInHeight != height))
				{
					try
					{
						this.IVMR9Windowless.VideoInWidth = width;
						this.IVMR9Windowless.VideoInHeight = height;
						if (this.ParentControl != null)
						{
							this.ParentControl.BeginInvoke(new MediaPlayerSlave.ScreenUpdateDelegate(this.ScreenUpdateDelegateMethod), null);
						}
					}
					catch
					{
					}
				}

				if (this.m_percent > 0)
				{
					MFP.Draw_RGB24OnRGB24(this.img, 120, 30, e.Buffer, width, height, 0, 0);
				}

				// Frames are cached for reverse playback before any effect is applied, and the
				// cache is created on first use.
				if (this.ReversePlayback_Enabled)
				{
					if (this.FrameCache == null)
					{
						this.FrameCache_Init();
					}

					this.SaveFrameToReverseList(e.Buffer);
				}

				// Effects, motion detection, the vertical flip and the capture feed run only when
				// the grabber is configured for video effects.
				if (this.Video_Sample_Grabber_UseForVideoEffects)
				{
					if (this.FrameProcessor != null)
					{
						this.VideoProcessVideoEffects(e.Buffer);
					}

					if (this.MotionDetector != null)
					{
						this.DetectMotion(e.Buffer);
					}

					if (this.MediaBlocksVideoEffect != null && this.Video_Effects_Enabled)
					{
						for (int i = 0; i < this.MediaBlocksVideoEffect_Items.Count; i++)
						{
							if (this.MediaBlocksVideoEffect_Items[i].Enabled)
							{
								// Unlike the other handler, item times are compared directly with
								// the frame time in milliseconds, with no scaling.
								if ((this.MediaBlocksVideoEffect_Items[i].StartTime <= num2 && this.MediaBlocksVideoEffect_Items[i].StopTime >= num2) || (this.MediaBlocksVideoEffect_Items[i].StartTime == 0 && this.MediaBlocksVideoEffect_Items[i].StopTime == 0))
								{
									try
									{
										this.MediaBlocksVideoEffect.Process(e.Buffer, width, height, this.MediaBlocksVideoEffect_Items[i], (int)num2);
									}
									catch
									{
										this.logger.Error(string.Concat("Unable to apply video effect: ", this.MediaBlocksVideoEffect_Items[i].Type.ToString()));
									}
								}
							}
						}
					}

					this.FlipVerticalIfRequired(ref e);
				}

				// The managed copy is always taken, even when no event is subscribed.
				Marshal.Copy(e.Buffer, this.ManagedBuffer, 0, e.BufferLen);
				if (this.Video_Sample_Grabber_UseForVideoEffects && this.m_capture != null)
				{
					this.m_capture.SetNewFrame(this.ManagedBuffer, width, height);
				}

				if (this.VideoFrameBuffer != null)
				{
					bool flag = false;
					VideoFrameBufferEventArgs videoFrameBufferEventArgs = new VideoFrameBufferEventArgs(ref this.ManagedBuffer, width, height, pixelFormat, num2, num3, ref flag, string.Empty);
					this.VideoFrameBuffer(this, videoFrameBufferEventArgs);
					if (videoFrameBufferEventArgs.UpdateData)
					{
						Marshal.Copy(this.ManagedBuffer, 0, e.Buffer, e.BufferLen);
					}
				}

				if (this.VideoFrameBufferPointer != null)
				{
					bool flag2 = false;
					VideoFrameBufferEventArgs2 videoFrameBufferEventArgs2 = new VideoFrameBufferEventArgs2(e.Buffer, e.BufferLen, width, height, pixelFormat, num2, num3, ref flag2, string.Empty);
					this.VideoFrameBufferPointer(this, videoFrameBufferEventArgs2);
				}

				if (this.VideoFrameBitmap != null)
				{
					try
					{
						if (this.drawingImage_ == null || this.drawingImage_.Width != width || this.drawingImage_.Height != height || this.drawingImage_.PixelFormat != pixelFormat)
						{
							if (this.drawingImage_ != null)
							{
								this.drawingImage_.Dispose();
								this.drawingImage_ = null;
							}

							this.drawingImage_ = new Bitmap(width, height, pixelFormat);
						}

						ImageHelper.ByteArrayToBitmap(this.ManagedBuffer, width, height, pixelFormat, ref this.drawingImage_);
						updated = false;
						e2 = new VideoFrameBitmapEventArgs(ref this.drawingImage_, ref updated, num2, num3, string.Empty);
						this.VideoFrameBitmap(this, e2);
						if (e2.UpdateData)
						{
							ImageHelper.BitmapToIntPtr(this.drawingImage_, e.Buffer, width, height, pixelFormat);
						}
					}
					catch (Exception ex)
					{
						this.logger.Error("OnVideoFrameBitmap: " + ex.Message);
					}
				}

				if (this.VideoFrameBufferRaw != null)
				{
					Marshal.Copy(e.Buffer, this.ManagedBuffer, 0, e.BufferLen);
					bool flag3 = false;
					// The raw event here carries zero timestamps.
					VideoFrameBufferEventArgs videoFrameBufferEventArgs4 = new VideoFrameBufferEventArgs(ref this.ManagedBuffer, width, height, pixelFormat, 0L, 0L, ref flag3, string.Empty);
					this.VideoFrameBufferRaw(this, videoFrameBufferEventArgs4);
					if (videoFrameBufferEventArgs4.UpdateData)
					{
						Marshal.Copy(this.ManagedBuffer, 0, e.Buffer, e.BufferLen);
					}
				}

				if (this.VideoFrameBuffer32 != null)
				{
					if (this.buffer32 == null || this.buffer32.Length != width * height * 4)
					{
						this.buffer32 = new byte[width * height * 4];
					}

					if (this.pConvertedFrame == IntPtr.Zero || this.convertedFrameBufferSize != width * height * 4)
					{
						if (this.pConvertedFrame != IntPtr.Zero)
						{
							Marshal.FreeCoTaskMem(this.pConvertedFrame);
						}

						this.convertedFrameBufferSize = width * height * 4;
						this.pConvertedFrame = Marshal.AllocCoTaskMem(this.convertedFrameBufferSize);
					}

					this.ConvertRGBtoRGB32(e.Buffer, this.pConvertedFrame, width, height);
					Marshal.Copy(this.pConvertedFrame, this.buffer32, 0, this.convertedFrameBufferSize);
					if (this.VideoFrameBuffer32 != null)
					{
						bool flag4 = false;
						VideoFrameBufferEventArgs videoFrameBufferEventArgs3 = new VideoFrameBufferEventArgs(ref this.buffer32, width, height, PixelFormat.Format32bppArgb, num2, num3, ref flag4, string.Empty);
						this.VideoFrameBuffer32(this, videoFrameBufferEventArgs3);
						if (videoFrameBufferEventArgs3.UpdateData)
						{
							Marshal.Copy(this.buffer32, 0, this.pConvertedFrame, this.convertedFrameBufferSize);
							this.ConvertRGB32toRGB24(this.pConvertedFrame, e.Buffer, width, height);
						}
					}
				}

				// The second flip undoes the first, so downstream receives the frame in its
				// original orientation.
				MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies the detector's native matrix into TempMotionMatrix, which is reallocated only
		/// when its length changes. Subscribers therefore receive the same array, overwritten on
		/// each report. Empty or null input is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void motionDetector_OnMotionInternal2(object Sender, MotionDetectionInternalEventArgs e)
		{
			try
			{
				if (e.BufferLen == 0 || e.Buffer == IntPtr.Zero)
				{
					return;
				}

				if (this.TempMotionMatrix == null || this.TempMotionMatrix.Length != e.BufferLen)
				{
					this.TempMotionMatrix = new byte[e.BufferLen];
				}

				Marshal.Copy(e.Buffer, this.TempMotionMatrix, 0, e.BufferLen);
				if (this.OnMotion != null)
				{
					this.OnMotion(this, new MotionDetectionEventArgs(e.DetectionLevel, this.TempMotionMatrix));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Serialization runs before the existing file is deleted, so a serialization failure
		/// leaves the old file in place. Any exception is logged and reported as false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Settings_Save([Localizable(false)] string filename)
		{
			try
			{
				string contents = this.Settings_Serialize_XML();
				if (File.Exists(filename))
				{
					File.Delete(filename);
				}

				if (!File.Exists(filename))
				{
					StreamWriter streamWriter = File.CreateText(filename);
					try
					{
						streamWriter.Write(contents);
					}
					finally
					{
						if (streamWriter != null)
						{
							((IDisposable)streamWriter).Dispose();
						}
					}
				}
				return true;
			}
			catch
			{
				this.logger.Error("Unable to save settings.");
				return false;
			}
		}

		/// <summary>
		/// Frees every non-zero unmanaged frame pointer and drops the list. The preview view is
		/// removed and disposed only when a parent control exists. Calling it with no cache does
		/// nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FrameCache_Free()
		{
			if (this.FrameCache == null)
			{
				return;
			}

			foreach (IntPtr frame in this.FrameCache)
			{
				if (frame != IntPtr.Zero)
				{
					Marshal.FreeCoTaskMem(frame);
				}
			}

			this.FrameCache = null;

			if (this.ParentControl != null)
			{
				this.ParentControl.Controls.Remove(this.FrameCacheView);
				this.FrameCacheView.Dispose();
				this.FrameCacheView = null;
			}
		}

		/// <summary>
		/// Public wrapper that forwards to FrameCache_Draw, giving a delegate-compatible entry
		/// point for drawing a cached frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FrameCacheDrawDelegateMethod(int frameID)
		{
			this.FrameCache_Draw(frameID);
		}
	}
}
