/*
 * Builds the writer side of a DirectShow capture graph for three kinds of output: an FFMPEG
 * encoder, an SBE encoder with its player source, and an MS MPEG-2 encoder. Each AddVideo step
 * disposes any earlier writer of its kind, creates and configures a new one, initialises it on
 * mainFilterGraph, connects _videoOutputPin and then releases that pin. The matching AddAudio step
 * connects _audioOutputPin to the existing writer and releases it, so video must be added first.
 * For SBE and MPEG-2, the video step builds the graph itself only when audio is off; otherwise the
 * audio step builds it. A debug-only handler logs DirectShow events.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
	public sealed partial class VideoCaptureSlave : IDisposable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDirectShowEvent(object sender, DSEventCodeEventArgs o)
		{
			// Outside debug mode the event is dropped before any name lookup or string building.
			if (!Debug_Mode)
			{
				return;
			}

			string eventName = GetEnumName(typeof(EventCode), o.EventCode);
			// Produces one line of the form "DirectShow event: <name>, <param1>".
			object[] messageParts = new object[4] { "DirectShow event: ", null, null, null };
			messageParts[1] = eventName;
			messageParts[2] = ", ";
			messageParts[3] = GetEventParam1(o);
			LogError(_logger, string.Concat(messageParts));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FFMPEGAddAudio()
		{
			NoteFeature("FFMPEG.AddAudio", "VideoCapture");
			// Audio goes to input 2 of the writer created by FFMPEGAddVideo, which used input 1
			// for video.
			_ffmpegDllWriter.ConnectInX(mainFilterGraph, 2, _audioOutputPin);
			if (_audioOutputPin != null)
			{
				// Once connected, the pin reference is released and cleared so later steps do not
				// reuse it or release it again.
				ReleasePinObject(_audioOutputPin);
				_audioOutputPin = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FFMPEGAddVideo(string filename)
		{
			NoteFeature("FFMPEG.AddVideo", "VideoCapture");
			// On x64 this returns before the teardown below, so any earlier writer is left in
			// place and no video pin is connected.
			if (DSHelper.IsX64App())
			{
				_logger.Error("FFMPEG outtput not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
				return;
			}

			// A repeated call replaces the previous encoder rather than leaving two writers.
			if (_ffmpegDllWriter != null)
			{
				_ffmpegDllWriter.Clear();
				_ffmpegDllWriter.Dispose();
				_ffmpegDllWriter = null;
			}

			DSFFMPEGEncoder encoder = new DSFFMPEGEncoder();
			encoder.Filename = filename;
			SetFFMPEGOutputFormat(encoder, FFMPEG_OutputFormat);
			SetFFMPEGAudioAvailable(encoder, Audio_RecordAudio);
			encoder.VideoBitrate = FFMPEG_VideoBitrate;
			SetFFMPEGVideoMaxRate(encoder, FFMPEG_VideoMaxBitrate);
			encoder.VideoMinRate = FFMPEG_VideoMinBitrate;
			encoder.VideoWidth = FFMPEG_VideoWidth;
			SetFFMPEGVideoHeight(encoder, FFMPEG_VideoHeight);
			encoder.AudioBitrate = FFMPEG_AudioBitrate;
			encoder.AudioChannels = FFMPEG_AudioChannels;
			SetFFMPEGAudioSampleRate(encoder, FFMPEG_AudioSampleRate);
			encoder.AspectRatioH = FFMPEG_AspectRatioH;
			SetFFMPEGAspectRatioW(encoder, FFMPEG_AspectRatioW);
			encoder.Interlace = FFMPEG_Interlace;
			SetFFMPEGTVSystem(encoder, FFMPEG_TVSystem);
			encoder.VideoBufferSize = FFMPEG_VideoBufferSize;
			_ffmpegDllWriter = encoder;

			// If Init fails, the new encoder stays assigned but nothing is connected, and
			// _videoOutputPin is kept.
			if (!_ffmpegDllWriter.Init(mainFilterGraph))
			{
				return;
			}

			InitFFMPEGInterface(_ffmpegDllWriter);
			FilterConnectInX(_ffmpegDllWriter, mainFilterGraph, 1, _videoOutputPin);
			if (_videoOutputPin != null)
			{
				Marshal.ReleaseComObject(_videoOutputPin);
				_videoOutputPin = null;
			}

			UpdateFFMPEGEncoder(_ffmpegDllWriter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SBEAddSource()
		{
			NoteFeature("AddSource", "SBE");
			sbePlayerSource = new DSSBESource
			{
				VideoRenderer = Video_Renderer
			};
			// For an Output_Filename of clip.avi in folder rec, e becomes rec combined with
			// clip.sbe. With no directory, e stays null and is passed on as null.
			string e = null;
			string o = GetDirectoryName(Output_Filename);
			if (o != null)
			{
				e = CombinePath(o, FormatString("{0}.sbe", Path.GetFileNameWithoutExtension(Output_Filename)));
			}

			// A non-zero result is only logged, and graph building continues.
			if (InitSBESource(sbePlayerSource, e, null, GetSBERegKeyName(sbeWriter), SBE_Player_Screen_Handle, SBE_Player_Screen_Width, SBE_Player_Screen_Height) != 0)
			{
				_logger.Error("Unable to init SBE source.");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SBEAddAudio()
		{
			NoteFeature("AddAudio", "SBE");
			sbeWriter.ConnectAudioIn(mainFilterGraph, _audioOutputPin);
			if (_audioOutputPin != null)
			{
				ReleasePinObject(_audioOutputPin);
				_audioOutputPin = null;
			}

			// With audio on, the encoder is built and the player source added here, after both
			// inputs are connected.
			BuildSBEEncoder(sbeWriter, mainFilterGraph);
			SBEAddSource();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SBEAddVideo()
		{
			NoteFeature("AddVideo", "SBE");
			if (sbeWriter != null)
			{
				ClearSBEEncoder(sbeWriter);
				sbeWriter.Dispose();
				sbeWriter = null;
			}

			DSSBEEncoder encoder = new DSSBEEncoder();
			SetSBEFilename(encoder, Output_Filename);
			encoder.AudioEnabled = Audio_RecordAudio;
			// The output is fixed to DV on disk, and Video_Codec is overwritten, so any codec the
			// caller chose is replaced.
			encoder.UseSBE2 = false;
			SetSBEOutputFormat(encoder, VFSBEOutputFormat.DV_DISK);
			sbeWriter = encoder;

			Video_Codec = "DV Video Encoder";
			sbeWriter.VideoCodec = Video_Codec;
			if (Audio_RecordAudio)
			{
				sbeWriter.AudioCodec = Audio_Codec_Name;
			}

			// If Init fails, the connection is skipped, but Build and the source still run below
			// when audio is off.
			if (sbeWriter.Init(mainFilterGraph))
			{
				InitSBEInterface(sbeWriter);
				if (ConnectSBEVideoIn(sbeWriter, mainFilterGraph, _videoOutputPin) != 0)
				{
					_logger.Error("Unable to connect SBE encoder.");
				}

				if (_videoOutputPin != null)
				{
					ReleasePinObject(_videoOutputPin);
					_videoOutputPin = null;
				}
			}

			if (!Audio_RecordAudio)
			{
				sbeWriter.Build(mainFilterGraph);
				SBEAddSource();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MSMPEG2AddAudio()
		{
			NoteFeature("MSMPEG2.AddAudio", "VideoCapture");
			msMPEG2Writer.ConnectInX(mainFilterGraph, 2, _audioOutputPin);
			if (_audioOutputPin != null)
			{
				ReleasePinObject(_audioOutputPin);
				_audioOutputPin = null;
			}

			msMPEG2Writer.Build(mainFilterGraph);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MSMPEG2AddVideo()
		{
			NoteFeature("MSMPEG2.AddVideo", "VideoCapture");
			// Failures while tearing down the old writer are swallowed so a new encoder is still
			// created.
			try
			{
				if (msMPEG2Writer != null)
				{
					ClearMSMPEGEncoder(msMPEG2Writer);
					DisposeObject(msMPEG2Writer);
					msMPEG2Writer = null;
				}
			}
			catch
			{
			}

			DSMSMPEGEncoder dSMSMPEGEncoder = new DSMSMPEGEncoder();
			SetMSMPEGFilename(dSMSMPEGEncoder, Output_Filename);
			msMPEG2Writer = dSMSMPEGEncoder;
			// On failure this returns with _videoOutputPin unreleased and the graph unbuilt.
			if (!InitMSMPEGEncoder(msMPEG2Writer, mainFilterGraph))
			{
				return;
			}

			msMPEG2Writer.ConnectInX(mainFilterGraph, 1, _videoOutputPin);
			if (_videoOutputPin != null)
			{
				Marshal.ReleaseComObject(_videoOutputPin);
				_videoOutputPin = null;
			}

			// With audio on, MSMPEG2AddAudio builds after connecting input 2.
			if (!Audio_RecordAudio)
			{
				msMPEG2Writer.Build(mainFilterGraph);
			}
		}
	}
}
