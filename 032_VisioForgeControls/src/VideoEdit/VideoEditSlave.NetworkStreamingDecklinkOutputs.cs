using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DirectShowLib;

using NLog;

using VisioForge.MediaFramework.Classes;
using VisioForge.Tools;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
	/// <summary>
	/// Class represents the VideoEdit control functionality.
	/// </summary>
	public sealed partial class VideoEditSlave :  IDisposable
    {
		#region Network streamer routines

		/// <summary>
		/// Builds the Windows Media network writer and replaces any previous one.
		/// Network_Streaming_URL is only updated if Init succeeds.
		/// </summary>
		private void CreateNetworkStreamingWMVWriter()
		{
			// Errors while tearing down the old writer are swallowed, so a new writer is still
			// created.
			try
			{
				if (KZB9bJaNKJ != null)
				{
					KZB9bJaNKJ.Clear();
					KZB9bJaNKJ.Dispose();
					KZB9bJaNKJ = null;
				}
			}
			catch
			{
			}

			KZB9bJaNKJ = new DSWMVEncoder();
			KZB9bJaNKJ.Name = "WM Writer (NS)";

			// Either every main WMV setting is mirrored, or external-profile mode is forced with
			// the network profile file.
			if (Network_Streaming_WMV_UseMain_WMV_Settings)
			{
				KZB9bJaNKJ.WMV_Custom_Audio_Codec = WMV_Custom_Audio_Codec;
				KZB9bJaNKJ.WMV_Custom_Audio_Format = WMV_Custom_Audio_Format;
				KZB9bJaNKJ.WMV_Custom_Audio_Mode = WMV_Custom_Audio_Mode;
				KZB9bJaNKJ.WMV_Custom_Audio_PeakBitrate = WMV_Custom_Audio_PeakBitrate;
				KZB9bJaNKJ.WMV_Custom_Audio_PeakBufferSize = WMV_Custom_Audio_PeakBufferSize;
				KZB9bJaNKJ.WMV_Custom_Audio_LanguageID = WMV_Custom_Audio_LanguageID;
				KZB9bJaNKJ.WMV_Custom_Audio_StreamPresent = WMV_Custom_Audio_StreamPresent;
				KZB9bJaNKJ.WMV_Custom_Profile_Description = WMV_Custom_Profile_Description;
				KZB9bJaNKJ.WMV_Custom_Profile_Language = WMV_Custom_Profile_Language;
				KZB9bJaNKJ.WMV_Custom_Profile_Name = WMV_Custom_Profile_Name;

				KZB9bJaNKJ.WMV_Custom_Video_Buffer_Size = WMV_Custom_Video_Buffer_Size;
				KZB9bJaNKJ.WMV_Custom_Video_Buffer_UseDefault = WMV_Custom_Video_Buffer_UseDefault;
				KZB9bJaNKJ.WMV_Custom_Video_Codec = WMV_Custom_Video_Codec;
				KZB9bJaNKJ.WMV_Custom_Video_Bitrate = WMV_Custom_Video_Bitrate;
				KZB9bJaNKJ.WMV_Custom_Video_FrameRate = WMV_Custom_Video_FrameRate;
				KZB9bJaNKJ.WMV_Custom_Video_Height = WMV_Custom_Video_Height;
				KZB9bJaNKJ.WMV_Custom_Video_KeyFrameInterval = WMV_Custom_Video_KeyFrameInterval;
				KZB9bJaNKJ.WMV_Custom_Video_Mode = WMV_Custom_Video_Mode;
				KZB9bJaNKJ.WMV_Custom_Video_PeakBitRate = WMV_Custom_Video_PeakBitRate;
				KZB9bJaNKJ.WMV_Custom_Video_PeakBufferSizeSeconds = WMV_Custom_Video_PeakBufferSizeSeconds;
				KZB9bJaNKJ.WMV_Custom_Video_Quality = WMV_Custom_Video_Quality;
				KZB9bJaNKJ.WMV_Custom_Video_SizeSameAsInput = WMV_Custom_Video_SizeSameAsInput;
				KZB9bJaNKJ.WMV_Custom_Video_Smoothness = WMV_Custom_Video_Smoothness;
				KZB9bJaNKJ.WMV_Custom_Video_StreamPresent = WMV_Custom_Video_StreamPresent;
				KZB9bJaNKJ.WMV_Custom_Video_TVSystem = WMV_Custom_Video_TVSystem;
				KZB9bJaNKJ.WMV_Custom_Video_Width = WMV_Custom_Video_Width;

				KZB9bJaNKJ.WMV_External_Profile_File_Name = WMV_External_Profile_File_Name;
				KZB9bJaNKJ.WMV_Internal_Profile_Name = WMV_Internal_Profile_Name;
				KZB9bJaNKJ.WMV_Mode = WMV_Mode;
				KZB9bJaNKJ.WMV_V8_Profile_Name = WMV_V8_Profile_Name;
				KZB9bJaNKJ.WMVProfile = y48qAogJcl?.Profile;
				KZB9bJaNKJ.WMVInternalProfilesData = zMbqfIkwLe;
				KZB9bJaNKJ.WMVInternalProfilesNames = aAYqFpt6ZL;
				KZB9bJaNKJ.WMV8Profiles = zABqZa5Cvt;
			}
			else
			{
				KZB9bJaNKJ.WMV_Mode = VFWMVMode.ExternalProfile;
				KZB9bJaNKJ.WMV_External_Profile_File_Name = Network_Streaming_WMV_Profile_FileName;
			}

			KZB9bJaNKJ.Network_Streaming_WMV_Maximum_Clients = Network_Streaming_WMV_Maximum_Clients;
			KZB9bJaNKJ.Network_Streaming_Network_Port = Network_Streaming_Network_Port;

			// Without a temp folder the writer is left uninitialised and no URL is published.
			string str = Path.GetTempPath();
			if (string.IsNullOrEmpty(str))
			{
				Cwrq9A2HZC.Error(NetworkStreamingMessages.TempFolderNotFound());
				return;
			}

			str = Path.Combine(str, "vf_tmp_wmv.wmv");
			KZB9bJaNKJ.Filename = str;

			// Audio needs both an audio pin and the network audio switch. Video needs only a pin.
			KZB9bJaNKJ.AudioPresent = audioOutPin0 != null && Network_Streaming_Audio_Enabled;
			KZB9bJaNKJ.VideoPresent = videoChainEndPin != null;

			KZB9bJaNKJ.InputVideoWidth = vckqxJf1CD;
			KZB9bJaNKJ.InputVideoHeight = te7qX5NFmV;

			// On failure nothing is connected and Network_Streaming_URL keeps its previous value.
			if (!KZB9bJaNKJ.Init(engineFilterGraph))
			{
				return;
			}

			// The profile is created and settings applied before any pin is connected.
			KZB9bJaNKJ.ApplyParameters();
			KZB9bJaNKJ.ApplyNetwork();

			if (KZB9bJaNKJ.VideoPresent)
			{
				int hr = KZB9bJaNKJ.ConnectVideoIn(engineFilterGraph, videoChainEndPin);
				if (hr != 0)
				{
					Cwrq9A2HZC.Error(NetworkStreamingMessages.VideoConnectError());
				}
				else
				{
					// On success the connected pin is released and replaced by output pin 2 of
					// videoTeeFilter, so anything connected later attaches there. A failed connect
					// only logs and keeps the old pin.
					if (videoChainEndPin != null)
					{
						Marshal.ReleaseComObject(videoChainEndPin);
						videoChainEndPin = null;
					}

					videoTeeFilter.GetOutPin(2, out videoChainEndPin);
				}
			}

			if (KZB9bJaNKJ.AudioPresent)
			{
				if (KZB9bJaNKJ.ConnectAudioIn(engineFilterGraph, audioOutPin0) != 0)
				{
					Cwrq9A2HZC.Error(NetworkStreamingMessages.AudioConnectError());
				}
				else
				{
					if (audioOutPin0 != null)
					{
						Marshal.ReleaseComObject(audioOutPin0);
						audioOutPin0 = null;
					}

					audioTeeFilter.GetOutPin(2, out audioOutPin0);
				}
			}

			Network_Streaming_URL = KZB9bJaNKJ.Network_Streaming_URL;
		}

		/// <summary>
		/// Builds the virtual capture sink in network-streamer mode and replaces any previous one.
		/// </summary>
		private void CreateNetworkStreamingDTSourceCompatible()
		{
			try
			{
				if (dYj97Zbyin != null)
				{
					dYj97Zbyin.Clear();
					dYj97Zbyin.Dispose();
					dYj97Zbyin = null;
				}
			}
			catch
			{
			}

			dYj97Zbyin = new DSVirtualCameraSink();
			dYj97Zbyin.Name = "Network Streamer Sink";
			dYj97Zbyin.NetworkStreamer = true;

			dYj97Zbyin.AudioEnabled = (audioOutPin0 != null) && Network_Streaming_Audio_Enabled;
			
			if (!dYj97Zbyin.Init(engineFilterGraph))
			{
				return;
			}

			if (!dYj97Zbyin.InitIntf())
			{
				return;
			}

			// Video is connected whenever Init and InitIntf succeed, even if videoChainEndPin is null.
			int hr = dYj97Zbyin.ConnectVideoIn(engineFilterGraph, videoChainEndPin);
			if (hr != 0)
			{
				Cwrq9A2HZC.Error("Unable to connect network streamer to video output pin.");
			}
			else
			{
				if (videoChainEndPin != null)
				{
					Marshal.ReleaseComObject(videoChainEndPin);
					videoChainEndPin = null;
				}

				videoTeeFilter.GetOutPin(2, out videoChainEndPin);
			}

			if (dYj97Zbyin.AudioEnabled)
			{
				if (dYj97Zbyin.ConnectAudioIn(engineFilterGraph, audioOutPin0) != 0)
				{
					Cwrq9A2HZC.Error("Unable to connect network streamer to audio output pin.");
				}
				else if (audioOutPin0 != null)
				{
					// After a successful audio connect the pin is released and the field stays
					// null. No replacement pin is fetched.
					Marshal.ReleaseComObject(audioOutPin0);
					audioOutPin0 = null;
				}
			}
		}

		/// <summary>
		/// Builds the Decklink renderer and replaces any previous one. Settings are copied before
		/// Init and applied after InitIntf.
		/// </summary>
		private void CreateNetworkStreamingDecklinkVideoRenderer()
		{
			try
			{
				if (WNh9CsJLH2 != null)
				{
					WNh9CsJLH2.Clear();
					WNh9CsJLH2.Dispose();
					WNh9CsJLH2 = null;
				}
			}
			catch
			{
			}

			WNh9CsJLH2 = new DSDecklinkRenderer();
			WNh9CsJLH2.Name = "Decklink Video Renderer";

			// Unlike the network outputs, audio here does not depend on
			// Network_Streaming_Audio_Enabled.
			WNh9CsJLH2.AudioEnabled = audioOutPin0 != null;
			
			WNh9CsJLH2.UseDV = Decklink_Output_DV_Encoding;
			WNh9CsJLH2.AnalogOutput = Decklink_Output_AnalogOutput;
			WNh9CsJLH2.AnalogOutputSMPTE = Decklink_Output_AnalogOutputSMPTE;
			WNh9CsJLH2.AnalogOutputIREUSA = Decklink_Output_AnalogOutputIREUSA;
			WNh9CsJLH2.BlackToDeckInCapture = Decklink_Output_BlackToDeckInCapture;
			WNh9CsJLH2.DualLinkOutputMode = Decklink_Output_DualLinkOutputMode;
			WNh9CsJLH2.HDTVPulldownOnOutput = Decklink_Output_HDTVPulldownOnOutput;
			WNh9CsJLH2.VideoOutputDownConversionMode = Decklink_Output_VideoOutputDownConversionMode;
			WNh9CsJLH2.VideoOutputDownConversionModeAnalogUsed = Decklink_Output_VideoOutputDownConversionModeAnalogUsed;
			WNh9CsJLH2.SingleFieldOutputForSynchronousFrames = Decklink_Output_SingleFieldOutputForSynchronousFrames;

			if (!WNh9CsJLH2.Init(engineFilterGraph))
			{
				return;
			}

			if (!WNh9CsJLH2.InitIntf())
			{
				return;
			}

			WNh9CsJLH2.Apply();

			if (WNh9CsJLH2.ConnectVideoIn(engineFilterGraph, videoChainEndPin) != 0)
			{
				Cwrq9A2HZC.Error("Unable to connect Decklink video renderer to video output pin.");
				Cwrq9A2HZC.Error("Source video must be compatible with Blackmagic card supported  formats.");
			}
			else
			{
				if (videoChainEndPin != null)
				{
					Marshal.ReleaseComObject(videoChainEndPin);
					videoChainEndPin = null;
				}

				videoTeeFilter.GetOutPin(2, out videoChainEndPin);
			}

			// The audio pin is neither released nor replaced after connecting.
			if (WNh9CsJLH2.AudioEnabled && WNh9CsJLH2.ConnectAudioIn(engineFilterGraph, audioOutPin0) != 0)
			{
				Cwrq9A2HZC.Error("Unable to connect Decklink audio renderer to audio output pin.");
			}

			// Build runs even when a connect failed. Only an Init or InitIntf failure skips it.
			WNh9CsJLH2.Build(engineFilterGraph);
		}
        #endregion
    }
}
