using DirectShowLib;
using NLog;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
	public sealed partial class VideoCaptureSlave : IDisposable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetupSensorayMP4Capture()
		{
			if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(768))
			{
				return;
			}

			VCpDj33iSm("DirectCapture.MP4.Sensoray", "VideoCapture");

			if (GfRGjBAIbp == null)
			{
				return;
			}

			try
			{
				// The LAME settings are copied across only for MP3 output; other formats skip
				// straight to building the H.264 chain.
				if (Output_Format == VFVideoCaptureOutputFormat.MP3)
				{
					GfRGjBAIbp.dsLame.CBRBitrate = Audio_LAME_CBR_Bitrate;
					etBG3lN7ByBd6bhyf11(GfRGjBAIbp.dsLame, Audio_LAME_Channels_Mode);
					GfRGjBAIbp.dsLame.Copyright = Audio_LAME_Copyright;
					GfRGjBAIbp.dsLame.CrcProtected = Audio_LAME_CRC_Protected;
					uvZNIiNHhxOcwQ1Kl4n(GfRGjBAIbp.dsLame, Audio_LAME_Disable_Short_Blocks);
					GfRGjBAIbp.dsLame.EnableXingVBRTag = Audio_LAME_Enable_Xing_VBR_Tag;
					GfRGjBAIbp.dsLame.EncodingQuality = Audio_LAME_Encoding_Quality;
					vKIPOHNUQ9rEYSEKNkF(GfRGjBAIbp.dsLame, Audio_LAME_Force_Mono);
					UL7fePN5L8XuBASRoTc(GfRGjBAIbp.dsLame, Audio_LAME_Keep_All_Frequencies);
					GfRGjBAIbp.dsLame.ModeFixed = Audio_LAME_Mode_Fixed;
					GYbe86NGcayk5NoL42F(GfRGjBAIbp.dsLame, Audio_LAME_Original);
					F9vC3JNrNJqq5pHV6K3(GfRGjBAIbp.dsLame, Audio_LAME_Sample_Rate);
					GfRGjBAIbp.dsLame.StrictlyEnforceVBRMinBitrate = Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate;
					WZ5OiBNoegikPhJJF9m(GfRGjBAIbp.dsLame, Audio_LAME_Strict_ISO_Compliance);
					GfRGjBAIbp.dsLame.VBRMaxBitrate = Audio_LAME_VBR_Max_Bitrate;
					GfRGjBAIbp.dsLame.VBRMinBitrate = Audio_LAME_VBR_Min_Bitrate;
					P3rlRKN8WlPG0W8USYp(GfRGjBAIbp.dsLame, Audio_LAME_VBR_Mode);
					GfRGjBAIbp.dsLame.VBRQuality = Audio_LAME_VBR_Quality;
					ltEcbbNbi9EZoaGef6E(GfRGjBAIbp.dsLame, Audio_LAME_Voice_Encoding_Mode);
				}

				// Audio is requested only when recording is enabled and an audio pin exists.
				// Exceptions anywhere in this setup are swallowed.
				GfRGjBAIbp.H264Sensoray(RP1IRWAkma, Audio_RecordAudio && _audioOutputPin != null);
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetupCustomOutput()
		{
			if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(772))
			{
				return;
			}

			VCpDj33iSm("OutputTo.Custom", "VideoCapture");

			try
			{
				if (VASIlvWJMJ != null)
				{
					eXpJXJNw303fuQFBZeg(VASIlvWJMJ);
					VASIlvWJMJ.Dispose();
					VASIlvWJMJ = null;
				}
			}
			catch
			{
			}

			DSCustomEncoder encoder = new DSCustomEncoder();
			encoder.AudioEnabled = Audio_RecordAudio;
			Q1RBIsNTjdrP78elf6A(encoder, Audio_Codec_BPS);
			obdRFiNZFfcSSyE35Ly(encoder, Audio_Codec_Channels);
			PV5xrxNWHMvmuNQHW2i(encoder, Audio_Codec_SampleRate);
			encoder.AudioCodec = Custom_Output_Audio_Codec;
			mQOs9INhkQNccLG7NC7(encoder, Custom_Output_Video_Codec);
			encoder.MuxFilterName = Custom_Output_Mux_Filter_Name;
			encoder.SpecialFileWriterFilterName = Custom_Output_Special_FileWriter_Filter_Name;
			E9V6K1NQ4NO5EawARKr(encoder, Custom_Output_Audio_Codec_Use_Filters_Category);
			asv1f8NLoxlynwJWNlM(encoder, true);
			JXACWwNicmQyi7J0GqU(encoder, true);
			encoder.MuxFilterIsEncoder = Custom_Output_Mux_Filter_Is_Encoder;
			encoder.SpecialFileWriterNeeded = Custom_Output_Special_FileWriter_Needed;
			encoder.Filename = Output_Filename;
			TPk26WN4dZuHq20P0MF(encoder, Custom_Output_Video_Codec_Use_Filters_Category);
			VASIlvWJMJ = encoder;

			xADvWpN6pDMNreAvaDa(VASIlvWJMJ, RP1IRWAkma);

			// A non-zero result from connecting the video pin is logged, but setup goes on.
			if (VASIlvWJMJ.ConnectVideoIn(RP1IRWAkma, _videoOutputPin, false, null) != 0)
			{
				n8xLZVqMlD3sNwdS0f6(_logger, "Unable to connect custom encoder to video output pin.");
			}

			// The video pin is released after the connect attempt whatever its result, and the
			// field is cleared.
			if (_videoOutputPin != null)
			{
				Marshal.ReleaseComObject(_videoOutputPin);
				_videoOutputPin = null;
			}

			// The encoder gets this extra call only when audio is not recorded.
			if (!Audio_RecordAudio)
			{
				m8DTskNY8QPJMQsJXx3(VASIlvWJMJ, gF1IUWUvbg);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddDVAudio()
		{
			VCpDj33iSm("DV.AddAudio", "VideoCapture");

			// The DV encoder must already exist here; it is created in AddDVVideo.
			ENyIqcEPyw.ConnectAudioIn(RP1IRWAkma, _audioOutputPin);
			dqu9ySNV75ooImhMXAp(ENyIqcEPyw, RP1IRWAkma);

			// For screen capture, the frame size is taken from the encoder's forced size, not from
			// a pin.
			if (Mode == VFVideoCaptureMode.ScreenCaptureStream)
			{
				uAkE3be1aa = ENyIqcEPyw.ForcedVideoWidth;
				K1gEVdhQ2y = ENyIqcEPyw.ForcedVideoHeight;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddDVVideo()
		{
			if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(776))
			{
				return;
			}

			VCpDj33iSm("DV.AddVideo", "VideoCapture");

			// Any previous DV encoder is torn down before the new one is built.
			if (ENyIqcEPyw != null)
			{
				pPRfgnNSL4LTi8EgDvc(ENyIqcEPyw);
				dlaIILNPuhf2M36m2UH(ENyIqcEPyw);
				ENyIqcEPyw = null;
			}

			DSDVEncoder encoder = new DSDVEncoder();
			XfVQp4NckR9qq0l3ltU(encoder, Output_Filename);
			encoder.Type2 = DV_Capture_Type2;
			encoder.VideoFormat = DV_Capture_Video_Format;
			dLslSbNjfi7pYWS6ROT(encoder, Audio_RecordAudio);
			ENyIqcEPyw = encoder;

			// Audio settings are applied before the video pin is connected. For screen capture,
			// the frame rate is also forced here, but only on this audio branch.
			if (Audio_RecordAudio)
			{
				UW1UgKNOrmOiPJBRBeN(ENyIqcEPyw, 0);
				ENyIqcEPyw.AudioChannels = DV_Capture_Audio_Channels;
				rlWPySNJ5CJLXhomL6A(ENyIqcEPyw, DV_Capture_Audio_SampleRate);

				if (Mode == VFVideoCaptureMode.ScreenCaptureStream)
				{
					at81fWN3sPKyHP0PjC4(ENyIqcEPyw, true);
					ENyIqcEPyw.ForcedVideoFrameRate = Screen_Capture_FrameRate;
				}
			}

			if (etRcRNNMsFdTKRnYLYI(ENyIqcEPyw, RP1IRWAkma))
			{
				if (KUDGI6NALaWregXcck3(ENyIqcEPyw, RP1IRWAkma, _videoOutputPin) != 0)
				{
					n8xLZVqMlD3sNwdS0f6(_logger, reydQoNeMqXHqOaHoxS());
				}
				else if (_videoOutputPin != null)
				{
					gm6AMgXo5UPtGOX6FVC(_videoOutputPin);
					_videoOutputPin = null;
				}
			}

			// When audio is recorded, the rest of the setup is left to AddDVAudio.
			if (Audio_RecordAudio)
			{
				return;
			}

			dqu9ySNV75ooImhMXAp(ENyIqcEPyw, RP1IRWAkma);

			if (Mode == VFVideoCaptureMode.ScreenCaptureStream)
			{
				uAkE3be1aa = ENyIqcEPyw.ForcedVideoWidth;
				K1gEVdhQ2y = Xj4BfDN9QBOk95PcfdU(ENyIqcEPyw);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddIPCameraWMVSource()
		{
			// This check is inverted compared with the other methods: here the source is built
			// only when the call returns true.
			if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(780))
			{
				return;
			}

			VCpDj33iSm("IPCamera.WMV", "Sources");

			// Both network sources stop here when the process runs as 64-bit.
			if (DSHelper.IsX64App())
			{
				_logger.Error("IP capture not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
				return;
			}

			if (string.IsNullOrEmpty(IP_Camera_URL))
			{
				n8xLZVqMlD3sNwdS0f6(_logger, dOZOSQXIFmVKwqtiX90());
				return;
			}

			DSNetworkSource source = new DSNetworkSource();
			m4p6f1vyJmFRNeocoRr(source, IP_Camera_Type);
			source.URL = IP_Camera_URL;
			Ft5ZsVNIsOle3C1wFxb(source, false);
			source.DebugEnabled = IP_Camera_Debug_Enabled;
			ape0S6NpytdnSPRb63g(source, IP_Camera_Debug_Filename);
			UYqIbGbvvk = source;

			if (!UYqIbGbvvk.Init(filterGraph))
			{
				n8xLZVqMlD3sNwdS0f6(_logger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.Vh0APOBww9());
				return;
			}

			if (!UYqIbGbvvk.InitIntf())
			{
				n8xLZVqMlD3sNwdS0f6(_logger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.u3hMAoYcZP());
				return;
			}

			UYqIbGbvvk.Apply();

			// The previous video pin is released before its field is overwritten, so the old COM
			// reference is not left behind.
			if (_videoOutputPin != null)
			{
				gm6AMgXo5UPtGOX6FVC(_videoOutputPin);
			}

			_videoOutputPin = UYqIbGbvvk.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

			if (IP_Camera_Audio_Capture)
			{
				// Any earlier audio pin is released before a new one is fetched for the same
				// reason.
				if (_audioOutputPin != null)
				{
					Marshal.ReleaseComObject(_audioOutputPin);
				}

				_audioOutputPin = (IPin)fZRVj7v2xCHJnIG7B2v(UYqIbGbvvk, PinDirection.Output, MediaType.Audio);
			}

			if (_videoOutputPin == null)
			{
				// With no video pin, the error is logged only when no audio pin was obtained
				// either; an audio-only stream just returns without the frame size being read.
				if (!IP_Camera_Audio_Capture || _audioOutputPin == null)
				{
					_logger.Error((string)exo6E8vCaK37EQ156RT());
				}

				return;
			}

			DSHelper.GetPinVideoInfo(_videoOutputPin, out uAkE3be1aa, out K1gEVdhQ2y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AddIPCameraFFMPEGSource()
		{
			VCpDj33iSm("IPCamera.FFMPEG", "Sources");

			if (DSHelper.IsX64App())
			{
				n8xLZVqMlD3sNwdS0f6(_logger, "IP capture not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
				return false;
			}

			if (string.IsNullOrEmpty(IP_Camera_URL))
			{
				n8xLZVqMlD3sNwdS0f6(_logger, AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.FcBFG4ueIO());
				return false;
			}

			// Login and password are turned from null into empty strings here because both are
			// trimmed and handed to the source below, and Trim on null would throw.
			if (IP_Camera_Login == null)
			{
				IP_Camera_Login = string.Empty;
			}

			if (IP_Camera_Password == null)
			{
				IP_Camera_Password = string.Empty;
			}

			// Credentials are spliced in only when the login is non-blank, the password is
			// non-blank and the address has no '@' yet, so an address that already carries user
			// info is never given a second set.
			if (qamYQXXpiVy1Yy3pMos(IP_Camera_Login.Trim(), string.Empty) && IP_Camera_Password.Trim() != string.Empty && !IP_Camera_URL.Contains("@"))
			{
				int position = gEn5gqX0d26s7gopMvW(IP_Camera_URL, "//", StringComparison.Ordinal) + 2;
				IP_Camera_URL = IP_Camera_URL.Insert(position, (string)zvUl7wNfu3f2asrFIyv(IP_Camera_Login) + ":" + (string)zvUl7wNfu3f2asrFIyv(IP_Camera_Password) + "@").Trim();
			}

			try
			{
				DSNetworkSourceFFMPEG source = new DSNetworkSourceFFMPEG();
				source.Username = IP_Camera_Login;
				rOpIfZN0J9Wht8sbxKG(source, IP_Camera_Password);
				source.SourceType = IP_Camera_Type;
				source.AudioCapture = IP_Camera_Audio_Capture;
				N8va8gNlyXaA3coXTCJ(source, IP_Camera_URL);
				R5PFaRNa35vc1xV4hp7(source, IP_Camera_Forced_Framerate);
				RalP1YNgns21TuxKGw2(source, IP_Camera_Forced_Framerate > 0.0);
				Afk9y9NBSyfJckjor6C(source, IP_Camera_Forced_Framerate_InstanceID);
				KeHI75dxyD = source;

				// The stop handler is attached before Init, so it is already in place by the time
				// the source is opened.
				KeHI75dxyD.OnStop += Wx7WqeJG7g;

				if (!KeHI75dxyD.Init(filterGraph))
				{
					n8xLZVqMlD3sNwdS0f6(_logger, "Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
					return false;
				}

				if (!KeHI75dxyD.InitIntf())
				{
					n8xLZVqMlD3sNwdS0f6(_logger, "Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
					return false;
				}

				KeHI75dxyD.Apply(true, filterGraph);
				_videoOutputPin = (IPin)Vy8jocvFE6fKm8YnXiK(KeHI75dxyD, PinDirection.Output, MediaType.Video);

				if (IP_Camera_Audio_Capture)
				{
					_audioOutputPin = (IPin)Vy8jocvFE6fKm8YnXiK(KeHI75dxyD, PinDirection.Output, MediaType.Audio);

					if (_audioOutputPin != null)
					{
						VFEnumMediaType mediaTypes = new VFEnumMediaType(_audioOutputPin);

						// An audio pin that offers no media types is released and dropped, so
						// later steps treat the stream as having no audio.
						if (LUtW5xwbOQA1DO4FD85(mediaTypes) == 0)
						{
							gm6AMgXo5UPtGOX6FVC(_audioOutputPin);
							_audioOutputPin = null;
						}

						xrRMp5Nm17yve9petNX(mediaTypes);
					}
				}

				DSHelper.GetPinVideoInfo(_videoOutputPin, out uAkE3be1aa, out K1gEVdhQ2y);
			}
			catch (Exception ex)
			{
				_logger.Error("Unable to open IP camera stream for a some reasons: " + ex.Message);
			}

			// Returns true even when the try block caught an exception; false comes only from the
			// early checks and the two Init failures.
			return true;
		}
	}
}
