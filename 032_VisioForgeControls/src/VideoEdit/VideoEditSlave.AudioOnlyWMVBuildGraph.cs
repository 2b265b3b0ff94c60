/*
 * Builds a Windows Media encoder into the engine filter graph from the slave's WMV settings, and
 * records audio, video and still-image sources for the edit timeline. BuildGraph and
 * ValidateParametersWM each throw away any encoder held in audioOnlyWmvEncoder and create a new
 * one. ValidateParametersWM connects only the video pin. CompleteFileWriter reuses the existing
 * encoder to connect audio, so one of the builders must run before it. Once a pin connects, its
 * COM reference is released and the field is set to null. The three Add methods each append one
 * VFStream to inputStreamList. Any exception is logged rather than thrown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VisioForge.Controls.VideoEdit
{
	public sealed partial class VideoEditSlave : IDisposable
	{
		/// <summary>
		/// Builds an audio-only encoder, since VideoPresent is always false here. Any earlier
		/// encoder in audioOnlyWmvEncoder is cleared and disposed first, so only one is held at a time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildGraph()
		{
			// The old encoder is cleared before it is disposed and then nulled, so an Init failure
			// below never leaves a disposed object in the field.
			if (this.audioOnlyWmvEncoder != null)
			{
				this.audioOnlyWmvEncoder.Clear();
				this.audioOnlyWmvEncoder.Dispose();
				this.audioOnlyWmvEncoder = null;
			}

			// Every setting is copied from the slave's own properties when the encoder is built,
			// so later property changes have no effect until it is rebuilt. For example, with
			// audioOutPin0 set but audioStreamsFound false, AudioPresent is false while the pin is
			// still passed to ConnectAudioInput.
			this.audioOnlyWmvEncoder = new VisioForge.MediaFramework.Classes.DSWMVEncoder
			{
				Filename = this.Output_Filename,
				WMV_Custom_Audio_Codec = this.WMV_Custom_Audio_Codec,
				WMV_Custom_Audio_Format = this.WMV_Custom_Audio_Format,
				WMV_Custom_Audio_Mode = this.WMV_Custom_Audio_Mode,
				WMV_Custom_Audio_PeakBitrate = this.WMV_Custom_Audio_PeakBitrate,
				WMV_Custom_Audio_PeakBufferSize = this.WMV_Custom_Audio_PeakBufferSize,
				WMV_Custom_Audio_rfc1766langid = this.WMV_Custom_Audio_LanguageID,
				WMV_Custom_Audio_StreamPresent = this.WMV_Custom_Audio_StreamPresent,
				WMV_Custom_Profile_Description = this.WMV_Custom_Profile_Description,
				WMV_Custom_Profile_Language = this.WMV_Custom_Profile_Language,
				WMV_Custom_Profile_Name = this.WMV_Custom_Profile_Name,
				WMV_External_Profile_File_Name = this.WMV_External_Profile_File_Name,
				WMV_Internal_Profile_Name = this.WMV_Internal_Profile_Name,
				WMV_Mode = this.WMV_Mode,
				WMV_V8_Profile_Name = this.WMV_V8_Profile_Name,
				WMVProfile = this.customWmvProfile,
				WMVInternalProfilesData = this.wmvInternalProfileData,
				WMVInternalProfilesNames = this.wmvInternalProfileNames,
				WMV8Profiles = this.wmv8ProfileList,
				AudioPresent = (this.audioOutPin0 != null && this.audioStreamsFound),
				VideoPresent = false
			};

			// If init fails the method returns before connecting, so audioOutPin0 keeps its
			// reference and the new encoder stays assigned.
			if (!this.audioOnlyWmvEncoder.Init(this.engineFilterGraph))
			{
				VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Unable to initialize WMV/MP4 encoder.");
				return;
			}

			// ApplyParameters runs after a successful Init and before any pin is connected.
			this.audioOnlyWmvEncoder.ApplyParameters();
			// The result of this connect is not checked. The pin release below depends only on the
			// pin being non-null.
			this.audioOnlyWmvEncoder.ConnectAudioInput(this.engineFilterGraph, this.audioOutPin0);

			// audioOutPin0 may already be null, for example when no audio chain was built. The
			// guard stops ReleaseComObject from receiving null.
			if (this.audioOutPin0 != null)
			{
				Marshal.ReleaseComObject(this.audioOutPin0);
				this.audioOutPin0 = null;
			}
		}

		/// <summary>
		/// Uses the audioOnlyWmvEncoder that already exists, so an encoder must have been built first.
		/// audioOutPin0 is released only when the connect returns zero. On any other result it stays
		/// held.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CompleteFileWriter()
		{
			// A zero result counts as success. On any other value the error is logged and
			// audioOutPin0 keeps its reference.
			if (this.audioOnlyWmvEncoder.ConnectAudioInput(this.engineFilterGraph, this.audioOutPin0) != 0)
			{
				VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Cannot connect audio output of WMV encoder to renderer!");
				return;
			}

			// Nulling the field after the release stops later code from touching a released
			// runtime-callable wrapper.
			Marshal.ReleaseComObject(this.audioOutPin0);
			this.audioOutPin0 = null;
		}

		/// <summary>
		/// Builds the audio and video encoder. Video is enabled only when videoChainEndPin is set, and
		/// the frame size comes from VideoWidth and VideoHeight. As in BuildGraph, audio needs both
		/// audioOutPin0 and audioStreamsFound.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateParametersWM()
		{
			// This is the same teardown as in BuildGraph. Both methods share the single
			// audioOnlyWmvEncoder field.
			if (this.audioOnlyWmvEncoder != null)
			{
				this.audioOnlyWmvEncoder.Clear();
				this.audioOnlyWmvEncoder.Dispose();
				this.audioOnlyWmvEncoder = null;
			}

			// Unlike BuildGraph, this build sets StreamName and passes the video settings.
			// VideoPresent follows only whether videoChainEndPin is non-null, whatever
			// WMV_Custom_Video_StreamPresent holds.
			this.audioOnlyWmvEncoder = new VisioForge.MediaFramework.Classes.DSWMVEncoder
			{
				StreamName = "WM Writer",
				Filename = this.Output_Filename,
				WMV_Custom_Audio_Codec = this.WMV_Custom_Audio_Codec,
				WMV_Custom_Audio_Format = this.WMV_Custom_Audio_Format,
				WMV_Custom_Audio_Mode = this.WMV_Custom_Audio_Mode,
				WMV_Custom_Audio_PeakBitrate = this.WMV_Custom_Audio_PeakBitrate,
				WMV_Custom_Audio_PeakBufferSize = this.WMV_Custom_Audio_PeakBufferSize,
				WMV_Custom_Audio_rfc1766langid = this.WMV_Custom_Audio_LanguageID,
				WMV_Custom_Audio_StreamPresent = this.WMV_Custom_Audio_StreamPresent,
				WMV_Custom_Profile_Description = this.WMV_Custom_Profile_Description,
				WMV_Custom_Profile_Language = this.WMV_Custom_Profile_Language,
				WMV_Custom_Profile_Name = this.WMV_Custom_Profile_Name,
				WMV_Custom_Video_Buffer_Size = this.WMV_Custom_Video_Buffer_Size,
				WMV_Custom_Video_Buffer_UseDefault = this.WMV_Custom_Video_Buffer_UseDefault,
				WMV_Custom_Video_Codec = this.WMV_Custom_Video_Codec,
				WMV_Custom_Video_Bitrate = this.WMV_Custom_Video_Bitrate,
				WMV_Custom_Video_FrameRate = this.WMV_Custom_Video_FrameRate,
				WMV_Custom_Video_Height = this.WMV_Custom_Video_Height,
				WMV_Custom_Video_KeyFrameInterval = this.WMV_Custom_Video_KeyFrameInterval,
				WMV_Custom_Video_Mode = this.WMV_Custom_Video_Mode,
				WMV_Custom_Video_PeakBitRate = this.WMV_Custom_Video_PeakBitRate,
				WMV_Custom_Video_PeakBufferSizeSeconds = this.WMV_Custom_Video_PeakBufferSizeSeconds,
				WMV_Custom_Video_Quality = this.WMV_Custom_Video_Quality,
				WMV_Custom_Video_StreamPresent = this.WMV_Custom_Video_StreamPresent,
				WMV_Custom_Video_SizeSameAsInput = this.WMV_Custom_Video_SizeSameAsInput,
				WMV_Custom_Video_Smoothness = this.WMV_Custom_Video_Smoothness,
				WMV_Custom_Video_TVSystem = this.WMV_Custom_Video_TVSystem,
				WMV_Custom_Video_Width = this.WMV_Custom_Video_Width,
				WMV_External_Profile_File_Name = this.WMV_External_Profile_File_Name,
				WMV_Internal_Profile_Name = this.WMV_Internal_Profile_Name,
				WMV_Mode = this.WMV_Mode,
				WMV_V8_Profile_Name = this.WMV_V8_Profile_Name,
				WMVProfile = this.customWmvProfile,
				WMVInternalProfilesData = this.wmvInternalProfileData,
				WMVInternalProfilesNames = this.wmvInternalProfileNames,
				WMV8Profiles = this.wmv8ProfileList,
				AudioPresent = (this.audioOutPin0 != null && this.audioStreamsFound),
				VideoPresent = (this.videoChainEndPin != null),
				VideoWidth = this.VideoWidth,
				VideoHeight = this.VideoHeight
			};

			if (!this.audioOnlyWmvEncoder.Init(this.engineFilterGraph))
			{
				VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Unable to initialize WMV/MP4 encoder.");
				return;
			}

			// Audio is not connected in this method, even when AudioPresent is true.
			this.audioOnlyWmvEncoder.ApplyParameters();

			// With no video chain the build ends here, and videoChainEndPin stays null.
			if (!this.audioOnlyWmvEncoder.VideoPresent)
			{
				return;
			}

			// A nonzero result means the video pin did not connect. It is logged and
			// videoChainEndPin stays held.
			if (this.audioOnlyWmvEncoder.ConnectVideoInput(this.engineFilterGraph, this.videoChainEndPin) != 0)
			{
				VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Cannot connect output of WMV encoder MP4 to renderer!");
				return;
			}

			// The pin was non-null to reach this point because VideoPresent was true. The check
			// only guards the release.
			if (this.videoChainEndPin != null)
			{
				Marshal.ReleaseComObject(this.videoChainEndPin);
				this.videoChainEndPin = null;
			}
		}

		/// <summary>
		/// Records an audio clip after a playability check. Nothing is added to the graph here; the
		/// clip only becomes a timeline entry in inputStreamList. The int times are widened into
		/// the entry's time fields. Failures are logged and never reach the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddAudioFile(string filename, int startTime, int stopTime, int insertTime, string text, int targetStream, double rate, int sourceStream)
		{
			try
			{
				Types.VFFilePlaybackError playbackError;
				string errorText;
				// An unplayable file is logged together with the reason text from MediaInfoNV, and
				// the method returns without adding an entry.
				if (!VisioForge.Tools.MediaInfo.MediaInfoNV.IsFilePlayable(filename, out playbackError, out errorText))
				{
					VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Cannot add still image: " + filename + '(' + errorText + ')');
					return;
				}

				VFStream vFStream = new VFStream();
				vFStream.Filename = filename;
				vFStream.FileStartTime = startTime;
				vFStream.FileEndTime = stopTime;
				vFStream.TimelineInsertTime = insertTime;
				vFStream.StreamType = Types.VFVideoEditStreamType.Audio;
				vFStream.Text = text;
				vFStream.Rate = rate;
				// sourceStream picks the audio stream read from the file, and targetStream picks
				// the output audio stream it goes to.
				vFStream.SourceAudioStream = sourceStream;
				vFStream.TargetAudioStream = targetStream;

				this.inputStreamList.Add(vFStream);
			}
			catch
			{
				VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Cannot add file: " + filename);
			}
		}

		/// <summary>
		/// Adds a still image as a timeline entry that starts at zero within the source and runs
		/// for length. For example, length 5000 gives a span from 0 to 5000, in the same units as
		/// insertTime. No playability check is made, so a bad path is only found later, outside
		/// this method.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddStillImage(string filename, int length, int insertTime, VisioForge.Types.VFVideoEditStretchMode an, double av)
		{
			try
			{
				VFStream vFStream = new VFStream();
				vFStream.Filename = filename;
				vFStream.FileStartTime = 0L;
				vFStream.FileEndTime = (long)length;
				vFStream.TimelineInsertTime = insertTime;
				vFStream.StreamType = Types.VFVideoEditStreamType.Image;
				// Text is set to an empty string rather than left unset.
				vFStream.Text = string.Empty;
				vFStream.Stretch = an;
				vFStream.Rate = av;

				this.inputStreamList.Add(vFStream);
			}
			catch
			{
				VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Cannot add still image: " + filename);
			}
		}

		/// <summary>
		/// Adds a video clip after the same playability check as AddAudioFile. Here the times are
		/// already long values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddVideoFile(string filename, long startTime, long stopTime, long insertTime, Types.VFVideoEditStretchMode sMode, double rate)
		{
			try
			{
				Types.VFFilePlaybackError playbackError;
				string errorText;
				if (!VisioForge.Tools.MediaInfo.MediaInfoNV.IsFilePlayable(filename, out playbackError, out errorText))
				{
					VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Cannot add file: " + filename + '(' + errorText + ')');
					return;
				}

				VFStream vFStream = new VFStream();
				vFStream.Filename = filename;
				vFStream.FileStartTime = startTime;
				vFStream.FileEndTime = stopTime;
				vFStream.StreamType = Types.VFVideoEditStreamType.Video;
				vFStream.TimelineInsertTime = insertTime;
				vFStream.Stretch = sMode;
				vFStream.Rate = rate;
				// TargetAudioStream is fixed at 0, so the clip's audio always goes to the first
				// output audio stream. Text and SourceAudioStream are left at their defaults.
				vFStream.TargetAudioStream = 0;

				this.inputStreamList.Add(vFStream);
			}
			catch
			{
				VideoEditSlave.Cwrq9A2HZC.Error("VideoEdit: Cannot add still image: " + filename);
			}
		}
	}
}
