/*
 * Starts an edit or conversion session. It resets the run flags, prepares the filter ban, the
 * redistributable setup and the debug folder, then maps the concrete output-format object to a
 * format enum through SetOutputFormat. Preview-only outputs are rejected in Convert mode, and a
 * license level is computed from the key checks and the chosen format and features. In Convert
 * mode it then proves the output file can be written before setting Status to Work and calling
 * ConvertMain. Every early exit logs through _logger and clears _isStarting, and exceptions are
 * logged rather than thrown, so callers learn of failure only from the log or the flags.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Shared;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.VideoEdit
{
	public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
	{
		public void Start()
		{
			// During setup the object reports starting, not running; _isRunning turns true only
			// after ConvertMain returns normally.
			_isRunning = false;
			_isStarting = true;
			ErrorHappen = false;

			try
			{
				if (_logDialog != null)
				{
					_logDialog.ClearLog();
				}

				// With no custom filters LAV is unbanned, and with one or more it is banned, so
				// this runs on every start and reverses a previous session's choice.
				if (GetFilterCount(_customFilters) <= 0)
				{
					UnbanLAV();
				}
				else
				{
					BanLAV();
				}

				string redistPath;
				// Auto mode switches to a local redistributable only when ConfigureLocalRedist
				// succeeds and supplies a path; otherwise the manual CustomRedist_Enabled setting
				// decides below.
				if (CustomRedist_Auto && CustomRedist.ConfigureLocalRedist(out redistPath))
				{
					CustomRedist_Enabled = true;
					CustomRedist_Path = redistPath;
				}

				if (CustomRedist_Enabled)
				{
					CustomRedist.ConfigureCustomRedist(CustomRedist_Path);
				}
				else if (!CustomRedist_DisableDialog)
				{
					CustomRedist.CheckAll(true, null);
				}

				if (!string.IsNullOrEmpty(Debug_Dir))
				{
					// Appending a separator and then collapsing doubled ones leaves exactly one
					// trailing backslash, e.g. "C:\logs" and "C:\logs\" both become "C:\logs\".
					Debug_Dir = Debug_Dir + "\\";
					Debug_Dir = Debug_Dir.Replace("\\\\", "\\");
					Directory.CreateDirectory(Debug_Dir);
				}

				// A session already in Work status is stopped before the new one is set up.
				if (Status == VFVideoEditStatus.Work)
				{
					Stop();
				}

				if (_videoView != null)
				{
					// Integer division then multiplication rounds each side down to an even
					// number, e.g. 641x481 becomes 640x480.
					int width = _videoView.Width / 2 * 2;
					int height = _videoView.Height / 2 * 2;

					// WinForms controls must be resized on their UI thread, so calls from other
					// threads are marshalled through Invoke.
					if (_videoView.InvokeRequired)
					{
						_videoView.Invoke(new Action(() =>
						{
							_videoView.Width = width;
							_videoView.Height = height;
						}));
					}
					else
					{
						_videoView.Width = width;
						_videoView.Height = height;
					}
				}

				if (Output_Format != null)
				{
					PathHelper.CreateAllPath(Output_Filename);

					// Exact type equality is used, not an is-check, so a subclass of any listed
					// output type falls through to the unknown-format branch and aborts Start.
					Type formatType = Output_Format.GetType();
					if (formatType == typeof(VFAVIOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.AVI);
					}
					else if (formatType == typeof(VFMKVv1Output))
					{
						SetOutputFormat(VFVideoEditOutputFormat.MKVv1);
					}
					else if (formatType == typeof(VFWMVOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.WMV);
					}
					else if (formatType == typeof(VFDVOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.DV);
					}
					else if (formatType == typeof(VFACMOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.PCM_ACM);
					}
					else if (formatType == typeof(VFM4AOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.M4A);
					}
					else if (formatType == typeof(VFWMAOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.WMA);
					}
					else if (formatType == typeof(VFOGGVorbisOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.OggVorbis);
					}
					else if (formatType == typeof(VFWebMOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.WebM);
					}
					else if (formatType == typeof(VFCustomOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.Custom);
					}
					else if (formatType == typeof(VFMP4CUDAOutput))
					{
						// An MP4 or CUDA MP4 output with Encryption set maps to Encrypted instead
						// of its own format.
						if (((VFMP4CUDAOutput)Output_Format).Encryption)
						{
							SetOutputFormat(VFVideoEditOutputFormat.Encrypted);
						}
						else
						{
							SetOutputFormat(VFVideoEditOutputFormat.MP4_CUDA);
						}
					}
					else if (formatType == typeof(VFMP4Output))
					{
						if (((VFMP4Output)Output_Format).Encryption)
						{
							SetOutputFormat(VFVideoEditOutputFormat.Encrypted);
						}
						else
						{
							SetOutputFormat(VFVideoEditOutputFormat.MP4);
						}
					}
					else if (formatType == typeof(VFFFMPEGEXEOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.FFMPEG_EXE);
					}
					else if (formatType == typeof(VFFFMPEGOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.FFMPEG_DLL);
					}
					else if (formatType == typeof(VFSpeexOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.Speex);
					}
					else if (formatType == typeof(VFAnimatedGIFOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.AnimatedGIF);
					}
					else if (formatType == typeof(VFMPEGTSOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.MPEGTS);
					}
					else if (formatType == typeof(VFMOVOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.MOV);
					}
					else if (formatType == typeof(VFFLACOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.FLAC);
					}
					else if (formatType == typeof(VFMKVOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.MKV);
					}
					else if (formatType == typeof(VFMP4HWOutput))
					{
						SetOutputFormat(VFVideoEditOutputFormat.MP4_HW);
					}
					else if (formatType == typeof(VFMP3Output))
					{
						SetOutputFormat(VFVideoEditOutputFormat.MP3);
					}
					else
					{
						_logger?.Error("Unknown output format!");
						_isRunning = false;
						_isStarting = false;
						return;
					}
				}

				// Network streaming, virtual camera and Decklink output are refused in Convert
				// mode before any license or file work happens.
				if (Network_Streaming_Enabled && Mode == VFVideoEditMode.Convert)
				{
					_logger?.Error("Network streaming possible only in Preview mode.");
					_isRunning = false;
					_isStarting = false;
					return;
				}

				if (Virtual_Camera_Output_Enabled && Mode == VFVideoEditMode.Convert)
				{
					_logger?.Error("Virtual camera output possible only in Preview mode.");
					_isRunning = false;
					_isStarting = false;
					return;
				}

				if (Decklink_Output != null && Mode == VFVideoEditMode.Convert)
				{
					_logger?.Error("Decklink output possible only in Preview mode.");
					_isRunning = false;
					_isStarting = false;
					return;
				}

				if (Debug_Mode)
				{
					Settings_Save(Debug_Dir + "\\vided_settings.json", Debug_Dir + "\\sdk_info.txt");
					DebugHelper.WriteSystemInfo(Debug_Dir + "\\sysinfo.txt");
					DebugHelper.WriteDirectShowInfo(false, true, Debug_Dir + "\\devices.txt", Debug_Dir + "\\filters.txt");
				}

				if (_licenseRequirements != null)
				{
					CheckRequiredLicense();
				}

				// A non-empty key that fails ChkStrDate aborts and also calls Stop; an empty key
				// skips this check and goes straight to the level calculation.
				if (!string.IsNullOrEmpty(_licenseKey) && !ChkStrDate(_licenseKey))
				{
					_logger?.Error("Subscription is over or incorrect license key.");
					_isRunning = false;
					_isStarting = false;
					Stop();
					return;
				}

				// Level stays 0 unless set: 1 when all three checks pass; otherwise, in Convert
				// mode only, 2 when keyType is 0 and the first list matches, or 3 when keyType is
				// 1, keyEdition is 0 and the second list matches. Example: keyType 1, keyEdition
				// 0, MP4 output gives 3.
				_licenseLevel = 0;

				int keyType = 0;
				int keyEdition = 0;
				int keyExtended = 0;

				if (ChkStrType(_licenseKey) > 0)
				{
					keyType = 1;
				}

				if (ChkStrPro(_licenseKey) > 0)
				{
					keyEdition = 1;
				}

				if (ChkStrExx(_licenseKey) > 0)
				{
					keyExtended = 1;
				}

				if (keyType == 1 && keyEdition == 1 && keyExtended == 1)
				{
					_licenseLevel = 1;
				}
				else if (Mode == VFVideoEditMode.Convert)
				{
					VFVideoEditOutputFormat format = GetOutputFormat();

					if (keyType == 0)
					{
						if (format == VFVideoEditOutputFormat.WMV
							|| format == VFVideoEditOutputFormat.WMA
							|| format == VFVideoEditOutputFormat.Custom
							|| format == VFVideoEditOutputFormat.WebM
							|| format == VFVideoEditOutputFormat.Encrypted
							|| format == VFVideoEditOutputFormat.MP4
							|| format == VFVideoEditOutputFormat.FFMPEG_EXE
							|| format == VFVideoEditOutputFormat.MP4_CUDA
							|| Motion_Detection != null
							|| Decklink_Output != null
							|| Virtual_Camera_Output_Enabled
							|| Network_Streaming_Enabled)
						{
							_licenseLevel = 2;
						}
					}
					else if (keyEdition == 0)
					{
						if (format == VFVideoEditOutputFormat.Custom
							|| format == VFVideoEditOutputFormat.WebM
							|| format == VFVideoEditOutputFormat.Encrypted
							|| format == VFVideoEditOutputFormat.MP4
							|| format == VFVideoEditOutputFormat.FFMPEG_EXE
							|| format == VFVideoEditOutputFormat.MP4_CUDA
							|| Decklink_Output != null
							|| (Network_Streaming_Enabled
								&& (Network_Streaming_Format == VFNetworkStreamingFormat.UDP
									|| Network_Streaming_Format == VFNetworkStreamingFormat.RTSP
									|| Network_Streaming_Format == VFNetworkStreamingFormat.RTMP
									|| Network_Streaming_Format == VFNetworkStreamingFormat.SSF
									|| Network_Streaming_Format == VFNetworkStreamingFormat.HLS
									|| Network_Streaming_Format == VFNetworkStreamingFormat.NDI)))
						{
							_licenseLevel = 3;
						}
					}
				}

				// Any nonzero level, including 1, applies GetLicenseRestriction, but only for the
				// audio-only formats listed and only in Convert mode.
				if (_licenseLevel > 0 && Mode == VFVideoEditMode.Convert)
				{
					VFVideoEditOutputFormat format = GetOutputFormat();
					if (format == VFVideoEditOutputFormat.PCM_ACM
						|| format == VFVideoEditOutputFormat.MP3
						|| format == VFVideoEditOutputFormat.M4A
						|| format == VFVideoEditOutputFormat.OggVorbis
						|| format == VFVideoEditOutputFormat.Speex)
					{
						ApplyLicenseRestriction(GetLicenseRestriction());
					}
				}

				if (Mode == VFVideoEditMode.Convert)
				{
					if (string.IsNullOrEmpty(Output_Filename))
					{
						_logger?.Error("Output file name is empty!");
						_isRunning = false;
						_isStarting = false;
						return;
					}

					try
					{
						// An existing output file is removed up front; if deletion throws, for
						// example because the file is locked, Start aborts.
						if (File.Exists(Output_Filename))
						{
							File.Delete(Output_Filename);
						}
					}
					catch (Exception ex)
					{
						_logger?.Error(ex.Message);
						_isRunning = false;
						_isStarting = false;
						return;
					}

					try
					{
						// A directory is created only for paths containing a backslash; a bare
						// file name is written relative to the current directory.
						if (Output_Filename.Contains("\\"))
						{
							string directory = Path.GetDirectoryName(Output_Filename);
							if (!Directory.Exists(directory))
							{
								Directory.CreateDirectory(directory);
							}
						}

						// A probe file is written to confirm write access and then deleted below,
						// so conversion begins with no output file present.
						TextWriter writer = new FileInfo(Output_Filename).CreateText();
						writer.WriteLine("test");
						writer.Close();
					}
					catch
					{
						_logger?.Error("Unable to write output file.");
						_isRunning = false;
						_isStarting = false;
						return;
					}

					if (File.Exists(Output_Filename))
					{
						File.Delete(Output_Filename);
					}
				}

				// Status becomes Work before ConvertMain runs, so if ConvertMain throws, Status
				// stays Work while _isRunning remains false.
				Status = VFVideoEditStatus.Work;
				ConvertMain();

				_isRunning = true;
				_isStarting = false;
			}
			catch (Exception ex)
			{
				// The exception is logged and swallowed, and _isRunning keeps whatever value it
				// had, which is false unless set after ConvertMain.
				_isStarting = false;
				_logger?.Error("Unknown error in VideoEdit Start: " + ex.Message);
			}
		}
	}
}
