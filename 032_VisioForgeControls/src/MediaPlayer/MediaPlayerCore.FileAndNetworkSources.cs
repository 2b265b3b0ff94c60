/*
 * Builds the source end of the player's DirectShow graph for local files and network streams, and
 * records which kinds of media were found. AddFileSource re-reads cached file info only when the
 * filename changes. It then either builds a source plus Color Space Converter chain for stream
 * selection or hands off to the helper for the current Source_Mode. AddNetworkSourceVLC and
 * AddMMSSource instead wrap a network source object whose single filter serves as the main, video
 * and audio output. Each path stores its filters in the shared fields mainSourceFilter,
 * videoOutputFilter and audioOutputFilter, and sets the videoStreamPresent and audioStreamPresent
 * flags.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.MediaPlayer
{
	public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
	{
		/// <summary>
		/// Returns false when a step it checks fails; otherwise it settles the two stream flags and
		/// returns true.
		/// </summary>
		private bool AddFileSource()
		{
			// Comparing against the cached name means ReadFileInfo runs only for a new file, not
			// when the same file is opened again.
			if (sourceFileInfo.Filename != currentFilenameOrURL)
			{
				sourceFileInfo.Filename = currentFilenameOrURL;

				bool useLibMediaInfo = Info_UseLibMediaInfo;
				// File_DS mode never uses LibMediaInfo, whatever Info_UseLibMediaInfo says.
				if (Source_Mode == VFMediaPlayerSource.File_DS)
				{
					useLibMediaInfo = false;
				}

				// The first argument is true only in Encrypted_File_DS mode, which is when the key
				// and key type matter.
				sourceFileInfo.ReadFileInfo(Source_Mode == VFMediaPlayerSource.Encrypted_File_DS, Encryption_Key, Encryption_KeyType, useLibMediaInfo);
			}

			// This stream-selection path is taken when a video stream index above zero is set or
			// IRvToMYWey has entries, and it takes precedence over every Source_Mode branch below.
			if (Video_Stream_Index > 0 || IRvToMYWey.Count > 0)
			{
				// The extension is lowercased first, so "Movie.WMV" gives ".wmv" and selects the
				// ASF reader.
				string extension = Path.GetExtension(currentFilenameOrURL).ToLowerInvariant();
				if (extension == ".asf" || extension == ".wmv")
				{
					// The reader is created by class ID and must then be given the file through
					// IFileSourceFilter; a nonzero result from Load ends the method with false.
					var wmAsfReaderGuid = new Guid("187463A0-5BB7-11D3-ACBE-0080C75E246E");
					mainSourceFilter = (IBaseFilter)FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(wmAsfReaderGuid, "WM ASF Reader"), null);
					filterAddedEvent?.Invoke(this, new FilterEventArgs("SRC", mainSourceFilter, Guid.Empty));

					var fileSourceFilter = mainSourceFilter as IFileSourceFilter;
					if (fileSourceFilter == null)
					{
						Logger?.Error("Unable to get IFileSourceFilter for WM ASF Source");
						return false;
					}

					var hr = fileSourceFilter.Load(currentFilenameOrURL, null);
					if (hr != 0)
					{
						Logger?.Error("Unable to load file for WM ASF Source");
						return false;
					}
				}
				else
				{
					// For any other extension, the graph chooses a source filter for the file
					// itself.
					playerGraph.AddSourceFilter(currentFilenameOrURL, "SRC", out mainSourceFilter);
					filterAddedEvent?.Invoke(this, new FilterEventArgs("SRC", mainSourceFilter, Guid.Empty));
				}

				IPin source_pin;
				// Picks the video output pin that matches Video_Stream_Index on the source filter.
				FilterHelper.GetFilterVideoOutputPin(mainSourceFilter, out source_pin, Video_Stream_Index);

				colorSpaceConverter = (IBaseFilter)FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, "Color Space Converter");
				filterAddedEvent?.Invoke(this, new FilterEventArgs("Color Space Converter", colorSpaceConverter, Guid.Empty));

				IPin conv_pin_in;
				FilterHelper.GetPin(colorSpaceConverter, PinDirection.Input, 1, out conv_pin_in);

				// A nonzero HRESULT from the connect call is logged together with its value, and
				// the method returns false.
				int hr2 = playerGraph.Connect(source_pin, conv_pin_in);
				if (hr2 != 0)
				{
					Logger?.Error("Unable to connect color space converter to source filter (video stream selection mode)" + hr2);
					return false;
				}

				// Video continues from the converter, while audio is still taken straight from the
				// source filter.
				videoOutputFilter = colorSpaceConverter;
				audioOutputFilter = mainSourceFilter;
				MultipleVideoStreamsCreateMapping();
			}
			else if (Source_Mode == VFMediaPlayerSource.File_DS)
			{
				AddFileSourceDS();
			}
			else if (Source_Mode == VFMediaPlayerSource.LAV || Source_Mode == VFMediaPlayerSource.LAV_GPU)
			{
				if (!AddFileSourceLAV())
				{
					return false;
				}
			}
			else if (Source_Mode == VFMediaPlayerSource.Encrypted_File_DS)
			{
				if (!AddFileSourceEncryptedDS())
				{
					return false;
				}
			}
			else if (Source_Mode == VFMediaPlayerSource.File_FFMPEG)
			{
				if (!AddFileSourceFFMPEG())
				{
					return false;
				}
			}
			else if (Source_Mode == VFMediaPlayerSource.Custom)
			{
				if (!AddCustomSource())
				{
					return false;
				}
			}
			else if (Source_Mode == VFMediaPlayerSource.File_VLC)
			{
				if (!AddFileSourceVLC())
				{
					return false;
				}
			}

			// Any one of the three sources is enough to set audioStreamPresent.
			if (sourceFileInfo.Audio_Streams_Count() > 0 || extraAudioFiles.Count > 0 || totalAudioStreams > 0)
			{
				audioStreamPresent = true;
			}

			// FillFileFormat must run before the FileFormat comparisons below.
			sourceFileInfo.FillFileFormat();

			// These MPEG-family formats and encrypted mode set videoStreamPresent even when
			// Video_Streams_Count() is zero.
			if (sourceFileInfo.Video_Streams_Count() > 0
				|| sourceFileInfo.FileFormat == "VOB"
				|| sourceFileInfo.FileFormat == "MPG"
				|| sourceFileInfo.FileFormat == "MPS"
				|| sourceFileInfo.FileFormat == "MPEG"
				|| sourceFileInfo.FileFormat == "MPEG 1/2"
				|| Source_Mode == VFMediaPlayerSource.Encrypted_File_DS)
			{
				videoStreamPresent = true;
			}

			// When no stream was detected, both flags are set to true, so the file is treated as
			// having audio and video.
			if (!audioStreamPresent && !videoStreamPresent)
			{
				videoStreamPresent = true;
				audioStreamPresent = true;
			}

			return true;
		}

		/// <summary>
		/// Init must succeed before Open, and Apply follows Open; any failed step or thrown
		/// exception returns false.
		/// </summary>
		private bool AddNetworkSourceVLC()
		{
			try
			{
				vlcSourceFilter = new DSVLCSource(Logger)
				{
					URL = currentFilenameOrURL,
					ForcedFrameRate = 0,
					IndependentGraph = false
				};

				if (!vlcSourceFilter.Init(playerGraph))
				{
					string message = "Unable to add VLC source filter. Please install VLC x86 (" + RedistLinks.VLCX86 + ") or x64 (" + RedistLinks.VLCX64 + ") redist, depending from your app target architecture.";
					Logger?.Error(message);
					DSVLCSource.ShowRedistMessage();
					return false;
				}

				mainSourceFilter = vlcSourceFilter.Filter;
				// One VLC filter feeds both the video and the audio branches.
				videoOutputFilter = mainSourceFilter;
				audioOutputFilter = mainSourceFilter;

				if (!vlcSourceFilter.Open())
				{
					Logger?.Error("Unable to open network stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
					return false;
				}

				vlcSourceFilter.Apply(true, playerGraph);

				// Size and frame rate come from the first free video output pin, which is released
				// afterwards. With no video pin, width and height become 0, but the frame rate is
				// left as it was.
				IPin pin_out = vlcSourceFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
				if (pin_out != null)
				{
					videoStreamPresent = true;
					PinHelper.GetPinVideoInfo(pin_out, out currentVideoWidth, out currentVideoHeight, out currentVideoFrameRate);
					Marshal.ReleaseComObject(pin_out);
				}
				else
				{
					currentVideoWidth = 0;
					currentVideoHeight = 0;
				}

				// An audio pin only sets the flag; it is released straight away.
				pin_out = vlcSourceFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
				if (pin_out != null)
				{
					audioStreamPresent = true;
					Marshal.ReleaseComObject(pin_out);
				}
			}
			catch (Exception e)
			{
				Logger?.Error("Unable to open network stream (VLC) for a some reasons: " + e.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Failures here are only logged. mmsSourceFilter is created even when the URL is empty.
		/// </summary>
		private void AddMMSSource()
		{
			mmsSourceFilter = new DSNetworkSourceWMV(Logger);

			if (string.IsNullOrEmpty(currentFilenameOrURL))
			{
				Logger?.Error(Resources.Resources.MMS_URL_is_incorrect);
				return;
			}

			// Source type, URL and the FFMPEG flag are all assigned before Init is called with the
			// graph.
			mmsSourceFilter.SourceType = VFIPSource.MMS_WMV;
			mmsSourceFilter.URL = currentFilenameOrURL;
			mmsSourceFilter.UseFFMPEG = false;

			if (!mmsSourceFilter.Init(playerGraph))
			{
				Logger?.Error(Resources.Resources.Unable_to_init_MMS_source_filter);
				return;
			}

			mainSourceFilter = mmsSourceFilter.Filter;
			videoOutputFilter = mainSourceFilter;
			audioOutputFilter = mainSourceFilter;

			mmsSourceFilter.Apply();

			// Unlike the VLC path, this path also zeroes the frame rate when no video pin is
			// found.
			IPin pin = mmsSourceFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
			if (pin != null)
			{
				videoStreamPresent = true;
				PinHelper.GetPinVideoInfo(pin, out currentVideoWidth, out currentVideoHeight, out currentVideoFrameRate);
				Marshal.ReleaseComObject(pin);
			}
			else
			{
				currentVideoWidth = 0;
				currentVideoHeight = 0;
				currentVideoFrameRate = 0;
			}

			pin = mmsSourceFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
			if (pin != null)
			{
				audioStreamPresent = true;
				Marshal.ReleaseComObject(pin);
			}
		}
	}
}
