/*
 * Wires engine-side pieces of the video editor: it reports watched filters as they are created in
 * the DirectShow graph, reads image sizes, fills the list of transition names, sets up the main
 * video screen from the renderer properties, builds the audio sample grabber, forwards audio
 * buffers and motion-detection matrices to subscribers, and loads WM profiles.
 * InitAudioSampleGrabber inserts the grabber after audioOutPin0 and then moves audioOutPin0 to the
 * grabber's output, so later filters attach downstream of it. The audio callback reads its format
 * from the shared audioGrabberFilter field, and the motion callback reuses the
 * motionDetectionMatrix buffer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
	public sealed partial class VideoEditSlave : IDisposable
	{
		/// <summary>
		/// Raises the filter-added event only when YRuqEwQw1M is set, the filter is non-null, the
		/// name is non-empty and eventWatcherFilterNames reports an index for the name. Any
		/// exception, including one thrown by a subscriber, is swallowed so that the code creating
		/// the filter carries on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFilterCreated(IBaseFilter filter, string name, Guid guid)
		{
			try
			{
				if (!YRuqEwQw1M)
				{
					return;
				}

				if (filter == null)
				{
					return;
				}

				if (string.IsNullOrEmpty(name))
				{
					return;
				}

				if (eventWatcherFilterNames.IndexOf(name) < 0)
				{
					return;
				}

				RaiseOnFilterAdded(new FilterEventArgs(name, filter, guid));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Decodes the file with System.Drawing.Bitmap just to read its dimensions. If the file is
		/// missing or unreadable, both outputs stay 0, so callers must treat 0 as an unknown size.
		/// Disposing in the finally block frees the bitmap even when reading Width or Height
		/// throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void GetImageSize(string fileName, out int width, out int height)
		{
			width = 0;
			height = 0;

			System.Drawing.Bitmap bitmap = null;
			try
			{
				try
				{
					bitmap = new System.Drawing.Bitmap(fileName);
					width = bitmap.Width;
					height = bitmap.Height;
				}
				finally
				{
					if (bitmap != null)
					{
						bitmap.Dispose();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Appends to the caller's list without clearing it, then sorts the whole list, so the
		/// order of the Add calls has no effect on the result and any entries already present are
		/// sorted in with the new ones. When D9MTB6cc7v(1348) returns false, nothing is added and
		/// the list is not sorted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Localizable(false)]
		private static void FillTransitionNames(ref List<string> list)
		{
			if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1348))
			{
				return;
			}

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
			SortStringList(list);
		}

		/// <summary>
		/// Creates dsMainScreen once and reuses it on later calls, overwriting its settings each
		/// time from the current Video_Renderer_* properties and zoom fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitScreen()
		{
			if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1352))
			{
				return;
			}

			if (dsMainScreen == null)
			{
				dsMainScreen = new DSScreen();
			}

			// Subscribers run before any value is copied to the screen, so properties they change
			// in the handler are the ones that take effect.
			if (onWPFFillParametersHandlers != null)
			{
				onWPFFillParametersHandlers(this, new EventArgs());
			}

			dsMainScreen.ForceRect = false;
			SetScreenFlipHorizontal(dsMainScreen, Video_Renderer_Flip_Horizontal);
			SetScreenFlipVertical(dsMainScreen, Video_Renderer_Flip_Vertical);
			dsMainScreen.RotationAngle = Video_Renderer_RotationAngle;
			SetScreenBackgroundColor(dsMainScreen, Video_Renderer_BackgroundColor);

			// With no host control, the screen gets a 0x0 size and a zero window handle instead of
			// failing.
			if (screenHostControl == null)
			{
				dsMainScreen.Height = 0;
				dsMainScreen.Width = 0;
				dsMainScreen.ScreenHandle = IntPtr.Zero;
			}
			else
			{
				dsMainScreen.Height = screenHostControl.Height;
				dsMainScreen.Width = screenHostControl.Width;
				dsMainScreen.ScreenHandle = screenHostControl.Handle;
			}

			dsMainScreen.Stretch = Video_Renderer_Stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
			SetScreenZoomRatio(dsMainScreen, videoRendererZoomRatio);
			SetScreenZoomShiftX(dsMainScreen, videoRendererZoomShiftX);
			SetScreenZoomShiftY(dsMainScreen, videoRendererZoomShiftY);
			dsMainScreen.Renderer = Video_Renderer;
			SetScreenDeinterlaceMode(dsMainScreen, Video_Renderer_Deinterlace_Mode);
			SetScreenDeinterlaceUseDefault(dsMainScreen, Video_Renderer_Deinterlace_UseDefault);

			// The host control is attached only after every screen setting above has been applied.
			AttachHostControl();
		}

		/// <summary>
		/// Runs its setup only when D9MTB6cc7v(1356) returns false. The grabber is created in
		/// engineFilterGraph and wired to audioOutPin0, so both must already exist.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitAudioSampleGrabber()
		{
			if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1356))
			{
				return;
			}

			// A previous grabber is cleared and disposed before the new one replaces it, so
			// repeated calls do not leave the old instance referenced.
			if (audioGrabberFilter != null)
			{
				ClearSampleGrabber(audioGrabberFilter);
				((DSBaseFilter)audioGrabberFilter).Dispose();
				audioGrabberFilter = null;
			}

			audioGrabberFilter = new DSSampleGrabber();
			audioGrabberFilter.Init(engineFilterGraph);

			// If the grabber interfaces cannot be set up, the new grabber stays in the field but
			// is never configured or connected.
			if (!InitSampleGrabberInterfaces(audioGrabberFilter))
			{
				return;
			}

			SampleGrabberSetGrabberMediaType(audioGrabberFilter, VFSampleGrabberMediaType.vfsgOther);
			audioGrabberFilter.OneShot = false;
			SetSampleGrabberBufferSamples(audioGrabberFilter, true);
			audioGrabberFilter.SetMediaType();

			// Removing the handler before adding it keeps one subscription even when the same
			// grabber instance receives these calls more than once, so each buffer raises the
			// callback once.
			audioGrabberFilter.OnBufferCB -= OnAudioSampleGrabberBuffer;
			audioGrabberFilter.OnBufferCB += OnAudioSampleGrabberBuffer;
			SetSampleGrabberMethodToCall(audioGrabberFilter, 1);
			SampleGrabberSetMediaTypeFilled(audioGrabberFilter, false);

			// A nonzero return means the connection failed; the error is logged and audioOutPin0
			// keeps pointing at the original pin.
			if (ConnectFilterIn(audioGrabberFilter, engineFilterGraph, audioOutPin0, false, false, null) != 0)
			{
				LogError(Cwrq9A2HZC, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.qKyAiV3Afe());
			}
			else
			{
				// On success, the COM reference to the old pin is released and audioOutPin0 is
				// replaced by the grabber's output pin, so whatever connects next sits after the
				// grabber.
				if (audioOutPin0 != null)
				{
					Marshal.ReleaseComObject(audioOutPin0);
					audioOutPin0 = null;
				}

				((DSSimpleBaseFilter)audioGrabberFilter).GetOut(out audioOutPin0);
			}

			// These run whether or not the connection succeeded.
			audioGrabberFilter.ApplyParameters();
			SampleGrabberFillMediaType(audioGrabberFilter);
		}

		/// <summary>
		/// Builds the audio frame event from the grabber's current format. A buffer is skipped when
		/// it is a null pointer or when the sample rate or channel count is still 0, because the
		/// subscriber could not interpret it. Exceptions are swallowed so they do not escape into
		/// the grabber callback.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAudioSampleGrabberBuffer(object sender, SampleGrabberBufferCBEventArgs e)
		{
			try
			{
				if (e.Buffer == IntPtr.Zero)
				{
					return;
				}

				if (audioGrabberFilter.SampleRate == 0)
				{
					return;
				}

				if (audioGrabberFilter.Channels == 0)
				{
					return;
				}

				if (onAudioFrameBufferHandlers != null)
				{
					onAudioFrameBufferHandlers(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, GetSampleGrabberSampleRate(audioGrabberFilter), audioGrabberFilter.Channels, GetSampleGrabberBitsPerSample(audioGrabberFilter), 1, e.SampleTime, audioGrabberFilter.AudioFormat));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies the unmanaged motion buffer into a managed array before notifying subscribers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMotionDetection(object sender, MotionDetectionInternalEventArgs e)
		{
			try
			{
				if (e.BufferLen == 0)
				{
					return;
				}

				if (e.Buffer == IntPtr.Zero)
				{
					return;
				}

				// The array is reallocated only when the length changes; for example, two 100-byte
				// buffers in a row reuse the same array. Subscribers therefore receive the same
				// array object whose contents are overwritten by the next frame, and they must
				// copy it if they need to keep it.
				if (motionDetectionMatrix == null || motionDetectionMatrix.Length != e.BufferLen)
				{
					motionDetectionMatrix = new byte[e.BufferLen];
				}

				Marshal.Copy(e.Buffer, motionDetectionMatrix, 0, e.BufferLen);

				if (onMotionHandlers != null)
				{
					onMotionHandlers(this, new MotionDetectionEventArgs(e.Similarity, motionDetectionMatrix));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Fills wmvInternalProfileNames and wmvInternalProfileData together through ref
		/// parameters, so both fields come from the same load.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadWMProfiles()
		{
			SharedResources.LoadWMInternalProfiles(ref wmvInternalProfileNames, ref wmvInternalProfileData);
		}
	}
}
