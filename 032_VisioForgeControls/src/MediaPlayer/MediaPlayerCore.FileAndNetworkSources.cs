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
		private bool AddFileSource()
		{
			// File info is re-read only when the file name changes, so repeated calls for the same
			// file reuse the earlier parse.
			if (wfsDstbq9Y.Filename != vJ4m7oO1t5)
			{
				wfsDstbq9Y.Filename = vJ4m7oO1t5;

				bool useLibMediaInfo = Info_UseLibMediaInfo;
				if (Source_Mode == VFMediaPlayerSource.File_DS)
				{
					// File_DS mode never uses LibMediaInfo, whatever Info_UseLibMediaInfo says.
					useLibMediaInfo = false;
				}

				wfsDstbq9Y.ReadFileInfo(Source_Mode == VFMediaPlayerSource.Encrypted_File_DS, Encryption_Key, Encryption_KeyType, useLibMediaInfo);
			}

			// Video stream selection takes priority over Source_Mode. A nonzero Video_Stream_Index
			// or any entry in IRvToMYWey routes every mode through this branch.
			if (Video_Stream_Index > 0 || IRvToMYWey.Count > 0)
			{
				string extension = Path.GetExtension(vJ4m7oO1t5).ToLowerInvariant();
				// The extension is compared in lower case, so ".WMV" also gets the WM ASF Reader.
				// Other extensions go through the graph's AddSourceFilter.
				if (extension == ".asf" || extension == ".wmv")
				{
					var wmAsfReaderGuid = new Guid("187463A0-5BB7-11D3-ACBE-0080C75E246E");
					S6AqeU3ncv = (IBaseFilter)FilterGraphTools.AddFilterFromClsid(cnIDkQ5QQQ, new DSFilterInitInfo(wmAsfReaderGuid, "WM ASF Reader"), null);
					wQJTqtFD3n?.Invoke(this, new FilterEventArgs("SRC", S6AqeU3ncv, Guid.Empty));

					var fileSourceFilter = S6AqeU3ncv as IFileSourceFilter;
					if (fileSourceFilter == null)
					{
						Logger?.Error("Unable to get IFileSourceFilter for WM ASF Source");
						return false;
					}

					var hr = fileSourceFilter.Load(vJ4m7oO1t5, null);
					// Any nonzero HRESULT from Load aborts the build.
					if (hr != 0)
					{
						Logger?.Error("Unable to load file for WM ASF Source");
						return false;
					}
				}
				else
				{
					cnIDkQ5QQQ.AddSourceFilter(vJ4m7oO1t5, "SRC", out S6AqeU3ncv);
					wQJTqtFD3n?.Invoke(this, new FilterEventArgs("SRC", S6AqeU3ncv, Guid.Empty));
				}

				IPin source_pin;
				// Video_Stream_Index chooses which video output pin feeds the converter.
				FilterHelper.GetFilterVideoOutputPin(S6AqeU3ncv, out source_pin, Video_Stream_Index);

				ntdqhuLY0n = (IBaseFilter)FilterGraphTools.AddFilterByName(cnIDkQ5QQQ, FilterCategory.LegacyAmFilterCategory, "Color Space Converter");
				wQJTqtFD3n?.Invoke(this, new FilterEventArgs("Color Space Converter", ntdqhuLY0n, Guid.Empty));

				IPin conv_pin_in;
				FilterHelper.GetPin(ntdqhuLY0n, PinDirection.Input, 1, out conv_pin_in);

				int hr2 = cnIDkQ5QQQ.Connect(source_pin, conv_pin_in);
				if (hr2 != 0)
				{
					Logger?.Error("Unable to connect color space converter to source filter (video stream selection mode)" + hr2);
					return false;
				}

				bjCqUsMCw2 = ntdqhuLY0n;
				rYBqCoBAxV = S6AqeU3ncv;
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

			// Any one of the three sources is enough to set xmmTBr7Poh.
			if (wfsDstbq9Y.Audio_Streams_Count() > 0 || F5DTSbOULL.Count > 0 || KqyqiWAe9D > 0)
			{
				xmmTBr7Poh = true;
			}

			// FillFileFormat must run before FileFormat is compared below.
			wfsDstbq9Y.FillFileFormat();

			// These MPEG-family formats and encrypted mode set NZnDCcZ4Tr even when
			// Video_Streams_Count() is zero.
			if (wfsDstbq9Y.Video_Streams_Count() > 0
				|| wfsDstbq9Y.FileFormat == "VOB"
				|| wfsDstbq9Y.FileFormat == "MPG"
				|| wfsDstbq9Y.FileFormat == "MPS"
				|| wfsDstbq9Y.FileFormat == "MPEG"
				|| wfsDstbq9Y.FileFormat == "MPEG 1/2"
				|| Source_Mode == VFMediaPlayerSource.Encrypted_File_DS)
			{
				NZnDCcZ4Tr = true;
			}

			// If neither flag was set, both are assumed true rather than leaving the graph with
			// neither.
			if (!xmmTBr7Poh && !NZnDCcZ4Tr)
			{
				NZnDCcZ4Tr = true;
				xmmTBr7Poh = true;
			}

			return true;
		}

		private bool AddNetworkSourceVLC()
		{
			try
			{
				FrpDfbL2ZJ = new DSVLCSource(Logger)
				{
					URL = vJ4m7oO1t5,
					ForcedFrameRate = 0,
					IndependentGraph = false
				};

				// A false result means the VLC filter could not be added, so the redist message is
				// shown.
				if (!FrpDfbL2ZJ.Init(cnIDkQ5QQQ))
				{
					string message = "Unable to add VLC source filter. Please install VLC x86 (" + RedistLinks.VLCX86 + ") or x64 (" + RedistLinks.VLCX64 + ") redist, depending from your app target architecture.";
					Logger?.Error(message);
					DSVLCSource.ShowRedistMessage();
					return false;
				}

				// The same filter is stored in all three fields before Open, so they are set even
				// if Open fails.
				S6AqeU3ncv = FrpDfbL2ZJ.Filter;
				bjCqUsMCw2 = S6AqeU3ncv;
				rYBqCoBAxV = S6AqeU3ncv;

				if (!FrpDfbL2ZJ.Open())
				{
					Logger?.Error("Unable to open network stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
					return false;
				}

				FrpDfbL2ZJ.Apply(true, cnIDkQ5QQQ);

				// Output pins are queried only after Open and Apply.
				IPin pin_out = FrpDfbL2ZJ.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
				if (pin_out != null)
				{
					NZnDCcZ4Tr = true;
					PinHelper.GetPinVideoInfo(pin_out, out noTD2DcxYS, out EKrDJbIb6J, out VaoDLApZgC);
					Marshal.ReleaseComObject(pin_out);
				}
				else
				{
					noTD2DcxYS = 0;
					EKrDJbIb6J = 0;
				}

				pin_out = FrpDfbL2ZJ.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
				if (pin_out != null)
				{
					xmmTBr7Poh = true;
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
		/// Failures here are only logged. QxdDN95PoZ is created even when the URL is empty.
		/// </summary>
		private void AddMMSSource()
		{
			QxdDN95PoZ = new DSNetworkSourceWMV(Logger);

			if (string.IsNullOrEmpty(vJ4m7oO1t5))
			{
				Logger?.Error(Resources.Resources.MMS_URL_is_incorrect);
				return;
			}

			QxdDN95PoZ.SourceType = VFIPSource.MMS_WMV;
			QxdDN95PoZ.URL = vJ4m7oO1t5;
			QxdDN95PoZ.UseFFMPEG = false;

			if (!QxdDN95PoZ.Init(cnIDkQ5QQQ))
			{
				Logger?.Error(Resources.Resources.Unable_to_init_MMS_source_filter);
				return;
			}

			S6AqeU3ncv = QxdDN95PoZ.Filter;
			bjCqUsMCw2 = S6AqeU3ncv;
			rYBqCoBAxV = S6AqeU3ncv;

			QxdDN95PoZ.Apply();

			IPin pin = QxdDN95PoZ.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
			if (pin != null)
			{
				NZnDCcZ4Tr = true;
				PinHelper.GetPinVideoInfo(pin, out noTD2DcxYS, out EKrDJbIb6J, out VaoDLApZgC);
				Marshal.ReleaseComObject(pin);
			}
			else
			{
				noTD2DcxYS = 0;
				EKrDJbIb6J = 0;
				VaoDLApZgC = 0;
			}

			pin = QxdDN95PoZ.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
			if (pin != null)
			{
				xmmTBr7Poh = true;
				Marshal.ReleaseComObject(pin);
			}
		}
	}
}
