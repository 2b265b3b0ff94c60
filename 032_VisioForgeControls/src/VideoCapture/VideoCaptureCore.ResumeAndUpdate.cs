/*
 * Runs control operations on a live capture session built on a DirectShow filter graph: resuming
 * the graph and its external output processes, moving the screen-capture region, refreshing the
 * video renderer, storing licence values and listing filters by category. Resume first tries the
 * optional separate-capture graph and then runs the main graph. Only after the main graph runs
 * does it resume each external process output in a fixed order. The screen and renderer updates
 * change the shared source and renderer objects in place, and their Async variants just run the
 * same work on the thread pool.
 */
using System;
using System.Collections.Generic;

using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.Sources;

namespace VisioForge.Controls.VideoCapture
{
	/// <summary>
	/// Video capture core class
	/// </summary>
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		/// <summary>
		/// Resumes preview or capture
		/// </summary>
		/// <returns>True if success, False otherwise</returns>
		public bool Resume()
		{
			// Kept outside the try so the HRESULT from Run can be logged after the call.
			int hr = 0;

			// A failure in this block is only logged, so a broken separate-capture graph never
			// stops the main graph from resuming.
			if (SeparateCapture_Enabled)
			{
				try
				{
					if (bridgeCaptureMediaControl != null && GetOutputFormat() != VFVideoCaptureOutputFormat.None)
					{
						// The separate graph is resumed only when it exists and the output format
						// is neither None nor HLS.
						if (GetOutputFormat() != VFVideoCaptureOutputFormat.HLS)
						{
							SeparateCapture_Resume();
						}
					}
				}
				catch (Exception ex1)
				{
					logger?.Error(ex1.Message, ex1);
				}
			}

			try
			{
				if (mediaControl == null)
				{
					logger?.Error("Unable to Resume. IMediaControl is null.");
					return false;
				}

				hr = mediaControl.Run();
				// A negative HRESULT means failure and is logged as eight hex digits, so -1 prints
				// as "ffffffff".
				if (hr < 0)
				{
					logger?.Error("Unable to Resume, HResult=" + hr.ToString("x8", CultureInfo.InvariantCulture));
					return false;
				}
			}
			catch (Exception ex2)
			{
				logger?.Error(ex2.Message, ex2);
				return false;
			}

			try
			{
				// Each external output is resumed in its own try. The first exception returns
				// false and skips every output after it, while the graph stays running.
				ffmpegExeOutput?.Resume();
			}
			catch (Exception ex3)
			{
				logger?.Error(ex3.Message, ex3);
				return false;
			}

			try
			{
				vlcExeOutput?.Resume();
			}
			catch (Exception ex4)
			{
				logger?.Error(ex4.Message, ex4);
				return false;
			}

			try
			{
				ffmpegExePipeOutput?.Resume();
			}
			catch (Exception ex5)
			{
				logger?.Error(ex5.Message, ex5);
				return false;
			}

			try
			{
				ffmpegExePipeStreamingOutput?.Resume();
			}
			catch (Exception ex6)
			{
				logger?.Error(ex6.Message, ex6);
				return false;
			}

			try
			{
				ffmpegExeStreamingOutput?.Resume();
			}
			catch (Exception ex7)
			{
				logger?.Error(ex7.Message, ex7);
				return false;
			}

			try
			{
				vlcExeStreamingOutput?.Resume();
			}
			catch (Exception ex8)
			{
				logger?.Error(ex8.Message, ex8);
				return false;
			}

			// True also covers the case where no external output exists, since every call above is
			// null-conditional.
			return true;
		}

		public Task Screen_Capture_UpdateParametersAsync(int left, int top, bool grabMouseCursor)
		{
			// Exceptions cannot fault this task, because the synchronous method catches and logs
			// them all.
			return Task.Run(delegate
			{
				Screen_Capture_UpdateParameters(left, top, grabMouseCursor);
			});
		}

		/// <summary>
		/// Updates current screen capture parameters
		/// </summary>
		/// <param name="left">Left</param>
		/// <param name="top">Top</param>
		/// <param name="grabMouseCursor">Grab mouse cursor</param>
		public void Screen_Capture_UpdateParameters(int left, int top, bool grabMouseCursor)
		{
			try
			{
				if (screenSource == null || Screen_Capture_Source == null)
				{
					return;
				}

				// Nothing is sent to the source if neither the position nor the cursor setting
				// changed.
				if (left == Screen_Capture_Source.Left && top == Screen_Capture_Source.Top && Screen_Capture_Source.GrabMouseCursor == grabMouseCursor)
				{
					return;
				}

				if (!screenSource.IntfAvailable)
				{
					return;
				}

				// The region is moved without being resized. With Left 100, Right 740, Top 50 and
				// Bottom 530, the size is 640x480, so a move to (0,0) gives Right 640 and Bottom
				// 480.
				int width = Screen_Capture_Source.Right - Screen_Capture_Source.Left;
				int height = Screen_Capture_Source.Bottom - Screen_Capture_Source.Top;

				screenSource.Left = left;
				screenSource.Top = top;
				screenSource.Right = left + width;
				screenSource.Bottom = top + height;

				// The stored settings are copied back from the live source so the two stay in step
				// for the no-change check.
				Screen_Capture_Source.Left = screenSource.Left;
				Screen_Capture_Source.Top = screenSource.Top;
				Screen_Capture_Source.Right = screenSource.Right;
				Screen_Capture_Source.Bottom = screenSource.Bottom;

				if (Screen_Capture_Source.GrabMouseCursor != grabMouseCursor)
				{
					Screen_Capture_Source.GrabMouseCursor = grabMouseCursor;
					screenSource.GrabMouseCursor = Screen_Capture_Source.GrabMouseCursor;
				}

				// Update is called once, after all coordinates and the cursor flag have been set.
				screenSource.Update();
			}
			catch (Exception ex)
			{
				logger?.Error(ex.Message, ex);
			}
		}

		public void Video_Renderer_Update(int newWidth, int newHeight)
		{
			try
			{
				// Nothing happens while stopped. Otherwise the renderer parameters are refilled
				// for the new size and pushed to the main screen through the filter graph.
				if (Status != VFVideoCaptureStatus.Stopped)
				{
					this.MainScreenFillParameters(newWidth, newHeight);

					if (dsMainScreen != null)
					{
						dsMainScreen.Update(filterGraph);
					}
				}
			}
			catch (Exception ex)
			{
				logger?.Error(ex.Message, ex);
			}
		}

		public Task Video_Renderer_UpdateAsync(int newWidth, int newHeight)
		{
			// Like the screen update, this task completes normally even on error, because the
			// method logs and swallows exceptions.
			return Task.Run(delegate
			{
				Video_Renderer_Update(newWidth, newHeight);
			});
		}

		/// <summary>
		/// Sets licenese key
		/// </summary>
		/// <param name="licenseKey">License key</param>
		/// <param name="username">Username</param>
		/// <param name="email">Email</param>
		public void SetLicenseKey(string licenseKey, string username, string email)
		{
			// The values are only stored here and nothing is checked at this point.
			this.licenseKey = licenseKey;
			Fds9er9cLu = username;
			iNn9hQFnGN = email;
		}

		/// <summary>
		/// Returns list of special filters of the specified type
		/// </summary>
		/// <param name="filterType">Filter type</param>
		/// <returns>List of filter names</returns>
		public List<string> Special_Filters(VFSpecialFilterType filterType)
		{
            try
            {
                // Each filter category returns its cached field after the fill, so callers get the
                // list object this instance keeps and refills on later calls.
                switch (filterType)
                {
                    case VFSpecialFilterType.AudioInput:
                        this.FillSpecialFilters(filterType, this._directShowFilters, ref this.specialAudioInputFilters);
                        return specialAudioInputFilters;

                    case VFSpecialFilterType.AudioOutput:
                        this.FillSpecialFilters(filterType, this._directShowFilters, ref this.specialAudioOutputFilters);
                        return specialAudioOutputFilters;

                    case VFSpecialFilterType.VideoInput:
                        this.FillSpecialFilters(filterType, this._directShowFilters, ref this.specialVideoInputFilters);
                        return specialVideoInputFilters;

                    case VFSpecialFilterType.AudioCompressor:
                        this.FillSpecialFilters(filterType, this._directShowFilters, ref this.specialAudioCompressors);
                        return specialAudioCompressors;

                    case VFSpecialFilterType.AudioDecompressor:
                        this.FillSpecialFilters(filterType, this._directShowFilters, ref this.specialAudioDecompressors);
                        return specialAudioDecompressors;

                    case VFSpecialFilterType.MKV_DEMUX:
                        this.FillSpecialFilters(filterType, this._directShowFilters, ref this.specialMKVDemuxers);
                        return specialMKVDemuxers;

                    case VFSpecialFilterType.VideoDecompress:
                        this.FillSpecialFilters(filterType, this._directShowFilters, ref this.specialVideoDecompressors);
                        return specialVideoDecompressors;
                    case VFSpecialFilterType.VideoCompress:
                        // This list is cleared and rebuilt from the device category each time,
                        // keeping only entries that have a non-empty friendly name.
                        specialVideoCompressors.Clear();
                        foreach (var dair in DsDevice.GetDevicesOfCat(new Guid("19689BF6-C384-48fd-AD51-90E58C79F70B"), true))
                        {
                            if (!string.IsNullOrEmpty(dair.FriendlyName))
                            {
                                specialVideoCompressors.Add(dair.FriendlyName);
                            }
                        }
                        return specialVideoCompressors;                       
                }
            }
            catch { return new List<string>(); }

            // Filter types with no case here also produce a new empty list, just as any exception
            // above does.
            return new List<string>();
        }
    }
}
