/*
 * Attaches three kinds of output to an existing DirectShow filter graph (engineFilterGraph): a
 * DSWMVEncoder that streams WMV over the network, a DSVirtualCameraSink in network streamer mode,
 * and a DSDecklinkRenderer. Each method disposes any earlier instance, configures a new one from
 * the control's properties, initializes it in the graph, then connects it to videoChainEndPin and,
 * when enabled, audioOutPin0. These pin fields, together with videoTeeFilter and audioTeeFilter,
 * are shared state, so they must already be set up before any of these methods runs. After a
 * successful video connection, each method releases the consumed pin and takes output pin 2 of
 * videoTeeFilter as the new chain end; the methods differ in how they treat the audio pin.
 */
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
		/// Rebuilds the WMV network writer. It writes to a temp file while serving clients on
		/// Network_Streaming_Network_Port, and on success it publishes the resulting
		/// Network_Streaming_URL.
		/// </summary>
		private void CreateNetworkStreamingWMVWriter()
		{
			// Errors from tearing down a previous encoder are swallowed, so a new encoder is
			// always created.
			try
			{
				if (networkWmvEncoder != null)
				{
					networkWmvEncoder.Clear();
					networkWmvEncoder.Dispose();
					networkWmvEncoder = null;
				}
			}
			catch
			{
			}

			networkWmvEncoder = new DSWMVEncoder();
			networkWmvEncoder.Name = "WM Writer (NS)";

			// With the shared-settings flag, every main WMV setting is copied, profile objects
			// included; otherwise the mode is forced to ExternalProfile and
			// Network_Streaming_WMV_Profile_FileName is used.
			if (Network_Streaming_WMV_UseMain_WMV_Settings)
			{
				networkWmvEncoder.WMV_Custom_Audio_Codec = WMV_Custom_Audio_Codec;
				networkWmvEncoder.WMV_Custom_Audio_Format = WMV_Custom_Audio_Format;
				networkWmvEncoder.WMV_Custom_Audio_Mode = WMV_Custom_Audio_Mode;
				networkWmvEncoder.WMV_Custom_Audio_PeakBitrate = WMV_Custom_Audio_PeakBitrate;
				networkWmvEncoder.WMV_Custom_Audio_PeakBufferSize = WMV_Custom_Audio_PeakBufferSize;
				networkWmvEncoder.WMV_Custom_Audio_LanguageID = WMV_Custom_Audio_LanguageID;
				networkWmvEncoder.WMV_Custom_Audio_StreamPresent = WMV_Custom_Audio_StreamPresent;
				networkWmvEncoder.WMV_Custom_Profile_Description = WMV_Custom_Profile_Description;
				networkWmvEncoder.WMV_Custom_Profile_Language = WMV_Custom_Profile_Language;
				networkWmvEncoder.WMV_Custom_Profile_Name = WMV_Custom_Profile_Name;

				networkWmvEncoder.WMV_Custom_Video_Buffer_Size = WMV_Custom_Video_Buffer_Size;
				networkWmvEncoder.WMV_Custom_Video_Buffer_UseDefault = WMV_Custom_Video_Buffer_UseDefault;
				networkWmvEncoder.WMV_Custom_Video_Codec = WMV_Custom_Video_Codec;
				networkWmvEncoder.WMV_Custom_Video_Bitrate = WMV_Custom_Video_Bitrate;
				networkWmvEncoder.WMV_Custom_Video_FrameRate = WMV_Custom_Video_FrameRate;
				networkWmvEncoder.WMV_Custom_Video_Height = WMV_Custom_Video_Height;
				networkWmvEncoder.WMV_Custom_Video_KeyFrameInterval = WMV_Custom_Video_KeyFrameInterval;
				networkWmvEncoder.WMV_Custom_Video_Mode = WMV_Custom_Video_Mode;
				networkWmvEncoder.WMV_Custom_Video_PeakBitRate = WMV_Custom_Video_PeakBitRate;
				networkWmvEncoder.WMV_Custom_Video_PeakBufferSizeSeconds = WMV_Custom_Video_PeakBufferSizeSeconds;
				networkWmvEncoder.WMV_Custom_Video_Quality = WMV_Custom_Video_Quality;
				networkWmvEncoder.WMV_Custom_Video_SizeSameAsInput = WMV_Custom_Video_SizeSameAsInput;
				networkWmvEncoder.WMV_Custom_Video_Smoothness = WMV_Custom_Video_Smoothness;
				networkWmvEncoder.WMV_Custom_Video_StreamPresent = WMV_Custom_Video_StreamPresent;
				networkWmvEncoder.WMV_Custom_Video_TVSystem = WMV_Custom_Video_TVSystem;
				networkWmvEncoder.WMV_Custom_Video_Width = WMV_Custom_Video_Width;

				networkWmvEncoder.WMV_External_Profile_File_Name = WMV_External_Profile_File_Name;
				networkWmvEncoder.WMV_Internal_Profile_Name = WMV_Internal_Profile_Name;
				networkWmvEncoder.WMV_Mode = WMV_Mode;
				networkWmvEncoder.WMV_V8_Profile_Name = WMV_V8_Profile_Name;
				// When customWmvProfile is null, the null-conditional passes a null profile
				// instead of throwing.
				networkWmvEncoder.WMVProfile = customWmvProfile?.Profile;
				networkWmvEncoder.WMVInternalProfilesData = wmvInternalProfileData;
				networkWmvEncoder.WMVInternalProfilesNames = wmvInternalProfileNames;
				networkWmvEncoder.WMV8Profiles = wmv8ProfileList;
			}
			else
			{
				networkWmvEncoder.WMV_Mode = VFWMVMode.ExternalProfile;
				networkWmvEncoder.WMV_External_Profile_File_Name = Network_Streaming_WMV_Profile_FileName;
			}

			networkWmvEncoder.Network_Streaming_WMV_Maximum_Clients = Network_Streaming_WMV_Maximum_Clients;
			networkWmvEncoder.Network_Streaming_Network_Port = Network_Streaming_Network_Port;

			// An empty temp path logs an error and returns before Init, leaving a configured
			// encoder that is not in the graph and an unchanged URL.
			string str = Path.GetTempPath();
			if (string.IsNullOrEmpty(str))
			{
				Cwrq9A2HZC.Error(NetworkStreamingMessages.TempFolderNotFound());
				return;
			}

			// The file name is fixed, so every rebuild targets the same temp file.
			str = Path.Combine(str, "vf_tmp_wmv.wmv");
			networkWmvEncoder.Filename = str;

			// Audio requires both an audio pin and Network_Streaming_Audio_Enabled, while video
			// requires only a video pin.
			networkWmvEncoder.AudioPresent = audioOutPin0 != null && Network_Streaming_Audio_Enabled;
			networkWmvEncoder.VideoPresent = videoChainEndPin != null;

			networkWmvEncoder.InputVideoWidth = currentVideoWidth;
			networkWmvEncoder.InputVideoHeight = currentVideoHeight;

			// If Init fails, the method returns silently: no pins are connected and
			// Network_Streaming_URL keeps its previous value.
			if (!networkWmvEncoder.Init(engineFilterGraph))
			{
				return;
			}

			// Parameters and network settings are applied after Init and before any pin is
			// connected.
			networkWmvEncoder.ApplyParameters();
			networkWmvEncoder.ApplyNetwork();

			if (networkWmvEncoder.VideoPresent)
			{
				int hr = networkWmvEncoder.ConnectVideoIn(engineFilterGraph, videoChainEndPin);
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

			// On success, audio follows the video pattern: audioOutPin0 is released and replaced
			// by output pin 2 of audioTeeFilter.
			if (networkWmvEncoder.AudioPresent)
			{
				if (networkWmvEncoder.ConnectAudioIn(engineFilterGraph, audioOutPin0) != 0)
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

			// This line is reached even when a pin connection failed, because those failures only
			// log an error.
			Network_Streaming_URL = networkWmvEncoder.Network_Streaming_URL;
		}

		/// <summary>
		/// Rebuilds a DSVirtualCameraSink flagged as a network streamer and connects it to the
		/// current video and audio pins.
		/// </summary>
		private void CreateNetworkStreamingDTSourceCompatible()
		{
			try
			{
				if (networkStreamerSink != null)
				{
					networkStreamerSink.Clear();
					networkStreamerSink.Dispose();
					networkStreamerSink = null;
				}
			}
			catch
			{
			}

			networkStreamerSink = new DSVirtualCameraSink();
			networkStreamerSink.Name = "Network Streamer Sink";
			networkStreamerSink.NetworkStreamer = true;

			// This flag later decides whether the audio connection is attempted at all.
			networkStreamerSink.AudioEnabled = (audioOutPin0 != null) && Network_Streaming_Audio_Enabled;
			
			if (!networkStreamerSink.Init(engineFilterGraph))
			{
				return;
			}

			// Init and InitIntf must both succeed; if either fails, the method returns with
			// nothing connected.
			if (!networkStreamerSink.InitIntf())
			{
				return;
			}

			// Video is connected whenever Init and InitIntf succeed, even if videoChainEndPin is null.
			int hr = networkStreamerSink.ConnectVideoIn(engineFilterGraph, videoChainEndPin);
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

			// On a successful audio connection, audioOutPin0 is released and set to null but not
			// replaced by a tee pin, so later outputs find no audio pin.
			if (networkStreamerSink.AudioEnabled)
			{
				if (networkStreamerSink.ConnectAudioIn(engineFilterGraph, audioOutPin0) != 0)
				{
					Cwrq9A2HZC.Error("Unable to connect network streamer to audio output pin.");
				}
				else if (audioOutPin0 != null)
				{
					Marshal.ReleaseComObject(audioOutPin0);
					audioOutPin0 = null;
				}
			}
		}

		/// <summary>
		/// Rebuilds the Decklink renderer, copies the Decklink_Output_* settings onto it, connects
		/// video and audio, and then builds it in the graph.
		/// </summary>
		private void CreateNetworkStreamingDecklinkVideoRenderer()
		{
			try
			{
				if (decklinkOutputRenderer != null)
				{
					decklinkOutputRenderer.Clear();
					decklinkOutputRenderer.Dispose();
					decklinkOutputRenderer = null;
				}
			}
			catch
			{
			}

			decklinkOutputRenderer = new DSDecklinkRenderer();
			decklinkOutputRenderer.Name = "Decklink Video Renderer";

			// Unlike the network outputs, audio here depends only on whether the pin exists;
			// Network_Streaming_Audio_Enabled is not checked.
			decklinkOutputRenderer.AudioEnabled = audioOutPin0 != null;
			
			decklinkOutputRenderer.UseDV = Decklink_Output_DV_Encoding;
			decklinkOutputRenderer.AnalogOutput = Decklink_Output_AnalogOutput;
			decklinkOutputRenderer.AnalogOutputSMPTE = Decklink_Output_AnalogOutputSMPTE;
			decklinkOutputRenderer.AnalogOutputIREUSA = Decklink_Output_AnalogOutputIREUSA;
			decklinkOutputRenderer.BlackToDeckInCapture = Decklink_Output_BlackToDeckInCapture;
			decklinkOutputRenderer.DualLinkOutputMode = Decklink_Output_DualLinkOutputMode;
			decklinkOutputRenderer.HDTVPulldownOnOutput = Decklink_Output_HDTVPulldownOnOutput;
			decklinkOutputRenderer.VideoOutputDownConversionMode = Decklink_Output_VideoOutputDownConversionMode;
			decklinkOutputRenderer.VideoOutputDownConversionModeAnalogUsed = Decklink_Output_VideoOutputDownConversionModeAnalogUsed;
			decklinkOutputRenderer.SingleFieldOutputForSynchronousFrames = Decklink_Output_SingleFieldOutputForSynchronousFrames;

			if (!decklinkOutputRenderer.Init(engineFilterGraph))
			{
				return;
			}

			if (!decklinkOutputRenderer.InitIntf())
			{
				return;
			}

			// Apply runs after InitIntf and before connecting, so the settings above are pushed
			// before any pin is connected.
			decklinkOutputRenderer.Apply();

			// A failed video connection logs two errors, the second about the source format, but
			// execution continues to the audio connection and to Build.
			if (decklinkOutputRenderer.ConnectVideoIn(engineFilterGraph, videoChainEndPin) != 0)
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

			// The && operator skips ConnectAudioIn when audio is disabled; even on success,
			// audioOutPin0 is neither released nor replaced here.
			if (decklinkOutputRenderer.AudioEnabled && decklinkOutputRenderer.ConnectAudioIn(engineFilterGraph, audioOutPin0) != 0)
			{
				Cwrq9A2HZC.Error("Unable to connect Decklink audio renderer to audio output pin.");
			}

			// Build runs regardless of how the connections turned out, but it is never reached
			// after an Init or InitIntf failure.
			decklinkOutputRenderer.Build(engineFilterGraph);
		}
        #endregion
    }
}
