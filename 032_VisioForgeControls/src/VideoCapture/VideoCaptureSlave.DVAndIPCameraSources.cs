/*
 * Builds the recording and source parts of the capture graph for several special cases: Sensoray
 * MP4 capture with optional LAME MP3 settings, a custom encoder and mux chain, DV file writing,
 * and IP camera sources through a network filter or an FFMPEG-based filter. The output methods
 * take _videoOutputPin and _audioOutputPin, connect them into mainFilterGraph, and release the
 * video pin once it has been handed to an encoder. The IP camera methods fill those pins and
 * outputVideoWidth and outputVideoHeight for the stages that follow. When audio is recorded, the
 * DV and custom video steps leave the final build undone, and for DV, AddDVAudio must run
 * afterwards to connect audio and build.
 */
using DirectShowLib;
using NLog;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.MediaFramework.Helpers;

namespace VisioForge.Controls.VideoCapture
{
	public sealed partial class VideoCaptureSlave : IDisposable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetupSensorayMP4Capture()
		{
			// Returns without configuring anything when
			// Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(768) is true.
			if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(768))
			{
				return;
			}

			NoteFeature("DirectCapture.MP4.Sensoray", "VideoCapture");

			// Without a device, the method only records the feature note and returns, because
			// there is nothing to attach the Sensoray encoder to.
			if (_videoInputDevice == null)
			{
				return;
			}

			try
			{
				// The LAME settings are copied only for MP3 output, and for other formats dsLame
				// is left unchanged. Some values go through helper setters and others through
				// direct properties, but all of them come from the matching Audio_LAME_* members.
				if (Output_Format == VFVideoCaptureOutputFormat.MP3)
				{
					_videoInputDevice.dsLame.CBRBitrate = Audio_LAME_CBR_Bitrate;
					SetLameEncoderChannelsMode(_videoInputDevice.dsLame, Audio_LAME_Channels_Mode);
					_videoInputDevice.dsLame.Copyright = Audio_LAME_Copyright;
					_videoInputDevice.dsLame.CrcProtected = Audio_LAME_CRC_Protected;
					SetLameEncoderDisableShortBlocks(_videoInputDevice.dsLame, Audio_LAME_Disable_Short_Blocks);
					_videoInputDevice.dsLame.EnableXingVBRTag = Audio_LAME_Enable_Xing_VBR_Tag;
					_videoInputDevice.dsLame.EncodingQuality = Audio_LAME_Encoding_Quality;
					SetLameEncoderForceMono(_videoInputDevice.dsLame, Audio_LAME_Force_Mono);
					SetLameEncoderKeepAllFrequencies(_videoInputDevice.dsLame, Audio_LAME_Keep_All_Frequencies);
					_videoInputDevice.dsLame.ModeFixed = Audio_LAME_Mode_Fixed;
					SetLameEncoderOriginal(_videoInputDevice.dsLame, Audio_LAME_Original);
					SetLameEncoderSampleRate(_videoInputDevice.dsLame, Audio_LAME_Sample_Rate);
					_videoInputDevice.dsLame.StrictlyEnforceVBRMinBitrate = Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate;
					SetLameEncoderStrictIsoCompliance(_videoInputDevice.dsLame, Audio_LAME_Strict_ISO_Compliance);
					_videoInputDevice.dsLame.VBRMaxBitrate = Audio_LAME_VBR_Max_Bitrate;
					_videoInputDevice.dsLame.VBRMinBitrate = Audio_LAME_VBR_Min_Bitrate;
					SetLameEncoderVBRMode(_videoInputDevice.dsLame, Audio_LAME_VBR_Mode);
					_videoInputDevice.dsLame.VBRQuality = Audio_LAME_VBR_Quality;
					SetLameEncoderVoiceEncodingMode(_videoInputDevice.dsLame, Audio_LAME_Voice_Encoding_Mode);
				}

				// Audio is requested only when recording is enabled and an audio pin exists.
				// An exception anywhere in this setup is passed on, so the start's own handler logs
				// it and stops the capture instead of running without the encoder chain.
				_videoInputDevice.H264Sensoray(mainFilterGraph, Audio_RecordAudio && _audioOutputPin != null);
			}
			catch
			{
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetupCustomOutput()
		{
			if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(772))
			{
				return;
			}

			NoteFeature("OutputTo.Custom", "VideoCapture");

			try
			{
				// An encoder left over from an earlier start is cleared, disposed and dropped
				// before a new one is built. Failures during this cleanup are swallowed, so the
				// new setup still runs.
				if (customOutputEncoder != null)
				{
					ClearCustomEncoder(customOutputEncoder);
					customOutputEncoder.Dispose();
					customOutputEncoder = null;
				}
			}
			catch
			{
			}

			// Audio and video compression are always switched on here, and Audio_RecordAudio only
			// decides whether the audio side is enabled.
			DSCustomEncoder encoder = new DSCustomEncoder();
			encoder.AudioEnabled = Audio_RecordAudio;
			SetCustomEncoderAudioBPS(encoder, Audio_Codec_BPS);
			SetCustomEncoderAudioChannels(encoder, Audio_Codec_Channels);
			SetCustomEncoderAudioSampleRate(encoder, Audio_Codec_SampleRate);
			encoder.AudioCodec = Custom_Output_Audio_Codec;
			SetCustomEncoderVideoCodec(encoder, Custom_Output_Video_Codec);
			encoder.MuxFilterName = Custom_Output_Mux_Filter_Name;
			encoder.SpecialFileWriterFilterName = Custom_Output_Special_FileWriter_Filter_Name;
			SetCustomEncoderAudioDS(encoder, Custom_Output_Audio_Codec_Use_Filters_Category);
			SetCustomEncoderAudioUseCompression(encoder, true);
			SetCustomEncoderVideoUseCompression(encoder, true);
			encoder.MuxFilterIsEncoder = Custom_Output_Mux_Filter_Is_Encoder;
			encoder.SpecialFileWriterNeeded = Custom_Output_Special_FileWriter_Needed;
			encoder.Filename = Output_Filename;
			SetCustomEncoderVideoDS(encoder, Custom_Output_Video_Codec_Use_Filters_Category);
			customOutputEncoder = encoder;

			// InitCustomEncoder must run before ConnectVideoIn, which attaches the current
			// _videoOutputPin to the encoder inside mainFilterGraph.
			InitCustomEncoder(customOutputEncoder, mainFilterGraph);

			// A non-zero result is only logged, and setup continues; the pin is still released
			// below.
			if (customOutputEncoder.ConnectVideoIn(mainFilterGraph, _videoOutputPin, false, null) != 0)
			{
				LogError(_logger, "Unable to connect custom encoder to video output pin.");
			}

			// The pin reference is released and nulled after the connect attempt, so later code
			// can neither reuse it nor release it a second time.
			if (_videoOutputPin != null)
			{
				Marshal.ReleaseComObject(_videoOutputPin);
				_videoOutputPin = null;
			}

			// The encoder is built here only when no audio will be recorded, and otherwise this
			// method leaves it unbuilt.
			if (!Audio_RecordAudio)
			{
				BuildCustomEncoder(customOutputEncoder, captureBuilder);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddDVAudio()
		{
			NoteFeature("DV.AddAudio", "VideoCapture");

			// Must follow AddDVVideo: it connects the audio pin to the writer that AddDVVideo
			// prepared, then performs the build that AddDVVideo skipped because Audio_RecordAudio
			// was true.
			dvWriter.ConnectAudioIn(mainFilterGraph, _audioOutputPin);
			BuildDVEncoder(dvWriter, mainFilterGraph);

			// For screen capture, the output size is taken from the forced DV frame size, the same
			// way as in AddDVVideo's no-audio path.
			if (Mode == VFVideoCaptureMode.ScreenCaptureStream)
			{
				outputVideoWidth = dvWriter.ForcedVideoWidth;
				outputVideoHeight = dvWriter.ForcedVideoHeight;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddDVVideo()
		{
			if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(776))
			{
				return;
			}

			NoteFeature("DV.AddVideo", "VideoCapture");

			// A writer from an earlier run is cleared and disposed first, so each call starts with
			// a fresh DSDVEncoder.
			if (dvWriter != null)
			{
				ClearDVEncoder(dvWriter);
				DisposeDVEncoder(dvWriter);
				dvWriter = null;
			}

			DSDVEncoder encoder = new DSDVEncoder();
			SetDVEncoderFilename(encoder, Output_Filename);
			encoder.Type2 = DV_Capture_Type2;
			encoder.VideoFormat = DV_Capture_Video_Format;
			SetDVEncoderAudioEnabled(encoder, Audio_RecordAudio);
			dvWriter = encoder;

			// Audio settings are applied before the video pin is connected.
			if (Audio_RecordAudio)
			{
				SetDVEncoderAudioChannels(dvWriter, 0);
				dvWriter.AudioChannels = DV_Capture_Audio_Channels;
				SetDVEncoderAudioSampleRate(dvWriter, DV_Capture_Audio_SampleRate);
			}

			// For screen capture, the DV format and frame rate are forced with or without audio,
			// since the frame size is later taken from the forced width and height.
			if (Mode == VFVideoCaptureMode.ScreenCaptureStream)
			{
				SetDVEncoderForceVideoFormat(dvWriter, true);
				dvWriter.ForcedVideoFrameRate = Screen_Capture_FrameRate;
			}

			// If InitDVEncoder fails, no connection is attempted and the pin is kept, but the
			// build below still runs when audio is off.
			if (InitDVEncoder(dvWriter, mainFilterGraph))
			{
				// The pin is released and nulled only after a successful connect, and on failure
				// it stays in _videoOutputPin.
				if (ConnectDVEncoderVideoIn(dvWriter, mainFilterGraph, _videoOutputPin) != 0)
				{
					LogError(_logger, reydQoNeMqXHqOaHoxS());
				}
				else if (_videoOutputPin != null)
				{
					ReleaseComObject(_videoOutputPin);
					_videoOutputPin = null;
				}
			}

			// With audio on, the method stops here, and AddDVAudio has to be called next to
			// connect audio and build the writer.
			if (Audio_RecordAudio)
			{
				return;
			}

			BuildDVEncoder(dvWriter, mainFilterGraph);

			if (Mode == VFVideoCaptureMode.ScreenCaptureStream)
			{
				outputVideoWidth = dvWriter.ForcedVideoWidth;
				// Both values are the forced DV frame size set up for screen capture above.
				outputVideoHeight = GetDVEncoderForcedVideoHeight(dvWriter);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddIPCameraWMVSource()
		{
			// Continues only when Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(780) returns
			// true.
			if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(780))
			{
				return;
			}

			NoteFeature("IPCamera.WMV", "Sources");

			// In a 64-bit process, the error is logged and no source is created.
			if (DSHelper.IsX64App())
			{
				_logger.Error("IP capture not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
				return;
			}

			if (string.IsNullOrEmpty(IP_Camera_URL))
			{
				LogError(_logger, dOZOSQXIFmVKwqtiX90());
				return;
			}

			// FFMPEG is turned off for this source, because the FFMPEG route is
			// AddIPCameraFFMPEGSource.
			DSNetworkSource source = new DSNetworkSource();
			SetNetworkSourceType(source, IP_Camera_Type);
			source.URL = IP_Camera_URL;
			SetNetworkSourceUseFFMPEG(source, false);
			source.DebugEnabled = IP_Camera_Debug_Enabled;
			SetNetworkSourceDebugFilename(source, IP_Camera_Debug_Filename);
			ipCameraNetworkSource = source;

			// Init and InitIntf must both succeed before Apply. On a failure ipCameraNetworkSource
			// stays assigned, but the pins are left untouched.
			if (!ipCameraNetworkSource.Init(filterGraph))
			{
				LogError(_logger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.Vh0APOBww9());
				return;
			}

			if (!ipCameraNetworkSource.InitIntf())
			{
				LogError(_logger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.u3hMAoYcZP());
				return;
			}

			ipCameraNetworkSource.Apply();

			if (_videoOutputPin != null)
			{
				ReleaseComObject(_videoOutputPin);
			}

			_videoOutputPin = ipCameraNetworkSource.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

			// The audio pin is replaced only when audio capture is requested, and otherwise any
			// existing pin is kept.
			if (IP_Camera_Audio_Capture)
			{
				if (_audioOutputPin != null)
				{
					Marshal.ReleaseComObject(_audioOutputPin);
				}

				_audioOutputPin = (IPin)FilterGetFreePinByMediaType(ipCameraNetworkSource, PinDirection.Output, MediaType.Audio);
			}

			// With no video pin, an error is logged only if there is also no audio pin, so an
			// audio-only stream is accepted. In either case the frame size is not read.
			if (_videoOutputPin == null)
			{
				if (!IP_Camera_Audio_Capture || _audioOutputPin == null)
				{
					_logger.Error((string)exo6E8vCaK37EQ156RT());
				}

				return;
			}

			DSHelper.GetPinVideoInfo(_videoOutputPin, out outputVideoWidth, out outputVideoHeight);
		}

		/// <summary>
		/// Returns true only when the source has been opened and its pins fetched; every failure
		/// path logs the problem and returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AddIPCameraFFMPEGSource()
		{
			NoteFeature("IPCamera.FFMPEG", "Sources");

			if (DSHelper.IsX64App())
			{
				LogError(_logger, "IP capture not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
				return false;
			}

			if (string.IsNullOrEmpty(IP_Camera_URL))
			{
				LogError(_logger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.FcBFG4ueIO());
				return false;
			}

			// Null credentials are replaced with empty strings so the Trim calls below cannot fail
			// on null.
			if (IP_Camera_Login == null)
			{
				IP_Camera_Login = string.Empty;
			}

			if (IP_Camera_Password == null)
			{
				IP_Camera_Password = string.Empty;
			}

			if (StringsNotEqual(IP_Camera_Login.Trim(), string.Empty) && IP_Camera_Password.Trim() != string.Empty && !IP_Camera_URL.Contains("@"))
			{
				int position = IndexOfString(IP_Camera_URL, "//", StringComparison.Ordinal) + 2;
				IP_Camera_URL = IP_Camera_URL.Insert(position, (string)EscapeUrlCredential(IP_Camera_Login) + ":" + (string)EscapeUrlCredential(IP_Camera_Password) + "@").Trim();
			}

			try
			{
				DSNetworkSourceFFMPEG source = new DSNetworkSourceFFMPEG();
				source.Username = IP_Camera_Login;
				SetFFMPEGSourcePassword(source, IP_Camera_Password);
				source.SourceType = IP_Camera_Type;
				source.AudioCapture = IP_Camera_Audio_Capture;
				SetFFMPEGSourceURL(source, IP_Camera_URL);
				SetFFMPEGSourceForcedFrameRate(source, IP_Camera_Forced_Framerate);
				// A separate graph is used exactly when a positive forced frame rate is set, for
				// example 25.0, and not for 0.
				SetFFMPEGSourceIndependentGraph(source, IP_Camera_Forced_Framerate > 0.0);
				SetFFMPEGSourceForceFrameInstanceID(source, IP_Camera_Forced_Framerate_InstanceID);
				ipCameraFFMPEGSource = source;

				// The stop handler is attached before Init, so stop events can arrive from the
				// moment the source is opened.
				ipCameraFFMPEGSource.OnStop += networkSource_OnStop;

				if (!ipCameraFFMPEGSource.Init(filterGraph))
				{
					LogError(_logger, "Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
					return false;
				}

				if (!ipCameraFFMPEGSource.InitIntf())
				{
					LogError(_logger, "Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
					return false;
				}

				ipCameraFFMPEGSource.Apply(true, filterGraph);
				_videoOutputPin = (IPin)GetFFMPEGSourceFreePin(ipCameraFFMPEGSource, PinDirection.Output, MediaType.Video);

				if (IP_Camera_Audio_Capture)
				{
					_audioOutputPin = (IPin)GetFFMPEGSourceFreePin(ipCameraFFMPEGSource, PinDirection.Output, MediaType.Audio);

					if (_audioOutputPin != null)
					{
						VFEnumMediaType mediaTypes = new VFEnumMediaType(_audioOutputPin);

						// An audio pin that offers no media types is released and dropped, so
						// later stages treat the stream as having no audio. The enumerator is
						// cleared in either case.
						if (CountMediaTypes(mediaTypes) == 0)
						{
							ReleaseComObject(_audioOutputPin);
							_audioOutputPin = null;
						}

						ClearEnumMediaType(mediaTypes);
					}
				}

				DSHelper.GetPinVideoInfo(_videoOutputPin, out outputVideoWidth, out outputVideoHeight);
			}
			catch (Exception ex)
			{
				// Any exception while building the source is logged with its message and reported
				// as false instead of being rethrown.
				_logger.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
				return false;
			}

			return true;
		}
	}
}
