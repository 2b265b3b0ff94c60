/*
 * Forms the public control surface of the video editor: it queues input clips, blank segments and
 * picture-in-picture transitions, and manages codec, filter and DirectShow merit lists. It also
 * starts, pauses, seeks and stops the DirectShow graph. Input methods only append to
 * inputStreamList and transitionList, and Start later hands the whole configuration to
 * StartProcessing. Start checks the mode, the license key and the output file before setting
 * Status to Running. Stop tears the graph down with Destroy_Graph. Times cross this API as
 * milliseconds, while the graph uses 100-nanosecond units, so values are divided or multiplied by
 * 10000 at the boundary.
 */
namespace VisioForge.Controls.VideoEdit
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Reflection.Emit;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using DirectShowLib;
	using DirectShowLib.DMO;
	using Tools;
	using Types;
	using MediaFramework.Classes;
	using VisioForge.Shared.MFP;

	using NLog;
	
	
	
	public sealed partial class VideoEditSlave : IDisposable
	{
		#region Public methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint DirectShow_Filter_Merit_Get(String name)
		{
			// Any exception from the merit manager is swallowed, so a missing filter and a failed
			// lookup both come back as 0.
			try
			{
				return filterMeritManager.GetFilterMerit(name, String.Empty);
			}
			catch
			{
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool DirectShow_Filter_Merit_Set(String name, uint merit)
		{
			try
			{
				// Failures, including exceptions, surface only as false; the caller cannot tell a
				// missing filter from a rejected write.
				return filterMeritManager.SetFilterMerit(name, String.Empty, merit);
			}
			catch
			{
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Duration()
		{
			// timelineDuration is held in 100-ns units, so dividing by 10000 gives milliseconds;
			// 50,000,000 becomes 5000.
			return (int) (timelineDuration / 10000d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Filter_Exists_Matroska_Muxer()
		{
			// Searches directShowFilterDevices, which is only populated by RefreshLists with
			// filters set to true, so the result reflects the last refresh.
			return DSHelper.FilterExists(directShowFilterDevices, "Matroska Muxer");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Filter_Exists_OGG_Muxer()
		{
			return DSHelper.FilterExists(directShowFilterDevices, "Ogg Multiplexer");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Filter_Exists_Vorbis_Encoder()
		{
			return DSHelper.FilterExists(directShowFilterDevices, "Vorbis Encoder");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Input_AddAudioFile(String filename, String connectedVideoFile)
		{
			// Passes -1 for begin, end and insert times, leaving their meaning to AddAudioStream.
			// It also passes stream index 0, rate 1 and target stream 0.
			AddAudioStream(
				filename,
				-1,
				-1,
				-1,
				connectedVideoFile,
				0,
				1,
				0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Input_AddAudioFile(String filename, int fileBeginTime, int fileEndTime, int timelineInsertTime, String connectedVideoFile, int sourceStreamIndex, int targetStreamIndex, double rate)
		{
			// AddAudioStream takes rate before the target stream index, so the last two arguments
			// are swapped relative to this method's own parameter order.
			AddAudioStream(
				filename,
				fileBeginTime,
				fileEndTime,
				timelineInsertTime,
				connectedVideoFile,
				sourceStreamIndex,
				rate,
				targetStreamIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Input_AddImageFile(String filename, int duration, int timelineInsertTime, VFVideoEditStretchMode stretchMode)
		{
			AddImageStream(filename, duration, timelineInsertTime, stretchMode, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Input_AddVideoFile(String filename)
		{
			// Uses the same -1 begin, end and insert values as the short audio overload, with
			// Resize stretching and normal rate.
			AddVideoStream(
				filename,
				-1,
				-1,
				-1,
				VFVideoEditStretchMode.Resize,
				1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Input_AddVideoFile(String filename, int fileBeginTime, int fileEndTime, int timelineInsertTime, VFVideoEditStretchMode stretchMode, double rate)
		{
			AddVideoStream(filename, fileBeginTime, fileEndTime, timelineInsertTime, stretchMode, rate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Input_AddVideoBlank(int duration, int timelineInsertTime, int videoWidth, int videoHeight, Color color)
		{
            try
            {
                // A blank segment has an empty filename and is marked as both video and audio. It
                // plays the file range 0 to duration at the given size and color.
                VFStream vFStream = new VFStream { Filename = String.Empty };
                vFStream.FileBeginTime = 0;
                vFStream.FileEndTime = duration;
                vFStream.StreamType = VFVideoEditStreamType.StrmVideo | VFVideoEditStreamType.StrmAudio;
                vFStream.Rate = 1.0;
                vFStream.TimelineInsertTime = timelineInsertTime;
                vFStream.StretchMode = VFVideoEditStretchMode.Resize;
                vFStream.Width = videoWidth;
                vFStream.Height = videoHeight;
                vFStream.TargetAudioStream = 0;
                vFStream.SetBlankColor(color);

                // Any exception while building the stream is swallowed, in which case nothing is
                // appended and the caller is not told.
                this.inputStreamList.Add(vFStream);
            }
             catch
            {
            }
            
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Input_Clear_List()
		{
			// Only empties the queued inputs; transitions in transitionList are left in place.
			inputStreamList.Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Pause()
		{
			if (graphMediaControl != null)
			{
				graphMediaControl.Pause();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Transition_Add_PIP(int startTime, int stopTime, int left, int top, int width, int height)
		{
            try
            {
                VFTransition vFTransition = new VFTransition();
                vFTransition.Start = startTime;
                vFTransition.Stop = stopTime;
                // Picture-in-picture is expressed as a transition with the fixed ID 1000. The four
                // source fields set to -1 leave the source rectangle unspecified, so only the
                // destination rectangle comes from the arguments.
                vFTransition.ID = 1000;
                vFTransition.PIPSrcOffsetX = -1;
                vFTransition.PIPSrcOffsetY = -1;
                vFTransition.PIPSrcWidth = -1;
                vFTransition.PIPSrcHeight = -1;
                vFTransition.PIPOffsetX = left;
                vFTransition.PIPOffsetY = top;
                vFTransition.PIPWidth = width;
                vFTransition.PIPHeight = height;
                this.transitionList.Add(vFTransition);
            }
            catch 
            {
            }
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Position_Get()
		{
			if (graphMediaSeeking != null)
			{
				long currentPosition;
				graphMediaSeeking.GetCurrentPosition(out currentPosition);
				// The graph reports 100-ns units; 25,000,000 becomes 2500 ms. Returns 0 when no
				// graph exists.
				return (int) (currentPosition / 10000d);
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Position_Set(int position)
		{
			if (graphMediaSeeking != null)
			{
				long duration;
				graphMediaSeeking.GetDuration(out duration);
				// Converts milliseconds to 100-ns units in long arithmetic so large positions do
				// not overflow int; 2500 becomes 25,000,000.
				long targetPosition = position * (long) 10000;
				// Positions at or past the end are ignored silently.
				if (targetPosition < duration)
				{
					FilterState filterState;
					// The graph is paused first and GetState with -1 waits without a timeout for
					// the transition. The seek is applied only if the graph actually reached
					// Paused.
					graphMediaControl.Pause();
					graphMediaControl.GetState(-1, out filterState);
					if (filterState == FilterState.Paused)
					{
						graphMediaSeeking.SetPositions(targetPosition, AMSeekingSeekingFlags.AbsolutePositioning, 
							new DsLong(0), AMSeekingSeekingFlags.NoPositioning);
					}
					// Run is called whether or not the seek happened, so a paused preview resumes
					// playing after any valid seek.
					graphMediaControl.Run();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Progress()
		{
			// Progress is only meaningful while running; any other status reports 0 rather than
			// the last stored value.
			if (Status == VFVideoEditStatus.Running)
			{
				return currentProgress;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Localizable(false)]
		public void RefreshLists(bool codecs, bool filters)
		{
			// Without this license feature the lists are left untouched, and the Filter_Exists
			// methods then see whatever directShowFilterDevices already held.
			if (Licensing.LicenseChecker.IsFeatureAllowed(1420))
			{
				try
				{
					if (codecs)
					{
						// The name lists are cleared before enumeration. If an exception is thrown
						// midway, they stay partly filled because the catch below is empty.
						this.audioCodecNames.Clear();
						this.videoCodecNames.Clear();
						this.audioCompressorDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioCompressorCategory, true);
						this.videoCompressorDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory, true);
						for (int i = 0; i < this.audioCompressorDevices.Length; i++)
						{
							// Audio compressors are filtered on FriendlyName, excluding "[no
							// name]" and DMO entries, but the Name property is what gets stored.
							if (this.audioCompressorDevices[i].FriendlyName.IndexOf("[no name]", StringComparison.Ordinal) != -1 || this.audioCompressorDevices[i].FriendlyName.IndexOf("DMO", StringComparison.Ordinal) != -1)
							{
								continue;
							}
							this.audioCodecNames.Add(this.audioCompressorDevices[i].Name);
						}
						for (int num2 = 0; num2 < this.videoCompressorDevices.Length; num2++)
						{
							// Video compressors are filtered on Name instead of FriendlyName, with
							// the same two exclusions.
							if (this.videoCompressorDevices[num2].Name.IndexOf("[no name]", StringComparison.Ordinal) != -1)
							{
								continue;
							}
							if (this.videoCompressorDevices[num2].Name.IndexOf("DMO", StringComparison.Ordinal) == -1)
							{
								this.videoCodecNames.Add(this.videoCompressorDevices[num2].Name);
							}
						}
					}
					if (filters)
					{
						this.directShowFilterNames.Clear();
						// The device array is kept as well as the names because the Filter_Exists
						// methods search it directly.
						this.directShowFilterDevices = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);
						for (int num3 = 0; num3 < this.directShowFilterDevices.Length; num3++)
						{
							if (this.directShowFilterDevices[num3].FriendlyName.IndexOf("[no name]", StringComparison.Ordinal) != -1)
							{
								continue;
							}
							this.directShowFilterNames.Add(this.directShowFilterDevices[num3].Name);
						}
					}
				}
				catch
				{
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Resume()
		{
			if (graphMediaControl != null)
			{
				graphMediaControl.Run();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Renderer_Update()
		{
            try
            {
                // After Stop, the renderer is not reinitialised. Otherwise InitScreen runs first
                // so that dsMainScreen exists before it is attached to engineFilterGraph.
                if (Status != VFVideoEditStatus.StopCalled)
                {
                    this.InitScreen();
                    if (this.dsMainScreen != null)
                    {
                        this.dsMainScreen.UpdateRenderer(this.engineFilterGraph);
                    }
                }
            }
            catch 
            {
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLicenseKey(String licenseKey, String username, String email)
		{
			// Only the key is read in this method set; Start compares it with "LITE" and passes it
			// to checkString, checkString1 and checkString2.
			this.aCaqNU6kX8 = licenseKey;
			this.PQXqDGnpnB = username;
			this.cjsqdJ00lm = email;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
            StreamWriter streamWriter = null;

            // The feature check guards the entire try statement that follows, so without it Start
            // does nothing and reports nothing.
            if (Licensing.LicenseChecker.IsFeatureAllowed(1424))
			try
			{
				if (this.Status == VFVideoEditStatus.Running)
				{
					// Restarting while running tears down the current graph first, which sets
					// Status to StopCalled before it is set back to Running below.
					this.Stop();
				}
				// Network streaming, virtual camera and Decklink output each require Preview mode.
				// Any of them in TranscodeOnly is reported through Cwrq9A2HZC.Error and processing
				// does not start.
				if (this.Network_Streaming_Enabled && this.Mode == VFVideoEditMode.TranscodeOnly)
				{
					Cwrq9A2HZC.Error("Network streaming possible only in Preview mode.");
				}
				else if (this.Virtual_Camera_Output_Enabled && this.Mode == VFVideoEditMode.TranscodeOnly)
				{
					Cwrq9A2HZC.Error("Virtual camera output possible only in Preview mode.");
				}
				else if (this.Decklink_Output_Enabled && this.Mode == VFVideoEditMode.TranscodeOnly)
				{
					Cwrq9A2HZC.Error("Decklink output possible only in Preview mode.");
				}
				else
				{
					if (this.Debug_Mode)
					{
						Settings_Save(String.Concat(this.Debug_Dir, "\\vided_settings.xml"));
					}
					// A key equal to "LITE" takes the restricted branch below; every other key
					// goes through the three check functions.
					bool flag = (this.aCaqNU6kX8 == "LITE");
					if (!flag)
					{
						this.OI7qkmv28F = 0;
						int num = 0;
						int num1 = 0;
						int num2 = 0;
						if (this.checkString(this.aCaqNU6kX8) > 0)
						{
							num = 1;
						}
						if (this.checkString1(this.aCaqNU6kX8) > 0)
						{
							num1 = 1;
						}
						if (this.checkString2(this.aCaqNU6kX8) > 0)
						{
							num2 = 1;
						}
						// OI7qkmv28F becomes 1 only when all three checks pass; otherwise it stays
						// 0 unless the TranscodeOnly rules below raise it.
						if (num == 1 && num1 == 1 && num2 == 1)
						{
							this.OI7qkmv28F = 1;
						}
						else if (this.Mode == VFVideoEditMode.TranscodeOnly)
						{
							// Example: with num 1, num1 0, TranscodeOnly and Output_Format MPEG2,
							// this branch is skipped and the else branch sets OI7qkmv28F to 3.
							// With num 0 and MP3 output it becomes 2 instead.
							if (num == 0)
							{
								if (this.Output_Format == VFVideoEditOutputFormat.MP3 
									|| this.Output_Format == VFVideoEditOutputFormat.MPEG1
									|| this.Output_Format == VFVideoEditOutputFormat.MPEG2
									|| this.Output_Format == VFVideoEditOutputFormat.M2TS
									|| this.Output_Format == VFVideoEditOutputFormat.ASF_WMV 
									|| this.Output_Format == VFVideoEditOutputFormat.WMA
									|| this.Output_Format == VFVideoEditOutputFormat.ASF_WMA
									|| this.MotionDetection_Enabled 
									|| this.Decklink_Output_Enabled 
									|| this.Virtual_Camera_Output_Enabled 
									|| this.Network_Streaming_Enabled)
								{
									this.OI7qkmv28F = 2;
								}
							}
							else
							{
								if (num1 == 0)
								{
									if (this.Output_Format == VFVideoEditOutputFormat.MPEG2
									    || this.Output_Format == VFVideoEditOutputFormat.M2TS
									    || this.Output_Format == VFVideoEditOutputFormat.ASF_WMV 
									    || this.Output_Format == VFVideoEditOutputFormat.WMA
									    || this.Output_Format == VFVideoEditOutputFormat.ASF_WMA
									    || this.Decklink_Output_Enabled 
									    || ((this.Network_Streaming_Enabled) 
									        && (this.Network_Streaming_Format == VFNetworkStreamingFormat.ASF 
											|| this.Network_Streaming_Format == VFNetworkStreamingFormat.WMV_WMA 
											|| this.Network_Streaming_Format == VFNetworkStreamingFormat.AVI_MPEG4 
											|| this.Network_Streaming_Format == VFNetworkStreamingFormat.AVI_WMV 
											|| this.Network_Streaming_Format == VFNetworkStreamingFormat.FLV_MPEG4 
											|| this.Network_Streaming_Format == VFNetworkStreamingFormat.FLV_H264 
											|| this.Network_Streaming_Format == VFNetworkStreamingFormat.MOV_WMV)))
									{
										this.OI7qkmv28F = 3;
									}
								}
							}
						}
						// The message box is shown only in TranscodeOnly with a nonzero OI7qkmv28F
						// and one of the four TMPG output formats. Start continues after it
						// closes.
						if (this.OI7qkmv28F > 0 && this.Mode == VFVideoEditMode.TranscodeOnly)
						{
							if (this.Output_Format == VFVideoEditOutputFormat.MPEG2_TMPG || this.Output_Format == VFVideoEditOutputFormat.MPEG2VMR_TMPG || this.Output_Format == VFVideoEditOutputFormat.MPEG2VMR9_TMPG || this.Output_Format == VFVideoEditOutputFormat.M2TS_TMPG)
							{
								MessageBox.Show(Licensing.LicenseMessages.TmpgEncTrialMessage());
							}
						}
					}
					else
					{
						// A LITE key allows at most two video effects and two audio effects, AVI
						// as the only transcode format, and no motion detection or chroma key. Any
						// violation logs an error and returns before Status changes.
						if (this.DFo9nx7GU6.Count > 2)
						{
							Cwrq9A2HZC.Error("LITE version! Maximum 2 video effects!");
							return;
						}
						if (this.Bv9JHJlWTR.Filters_Count() > 2)
						{
							Cwrq9A2HZC.Error("LITE version! Maximum 2 audio effects!");
							return;
						}
						if (this.Mode == VFVideoEditMode.TranscodeOnly && this.Output_Format != VFVideoEditOutputFormat.AVI)
						{
							Cwrq9A2HZC.Error(log_LITE_02());
							return;
						}
						if (this.MotionDetection_Enabled)
						{
							Cwrq9A2HZC.Error(Licensing.LicenseMessages.MotionDetectionLiteMessage());
							return;
						}
						if (this.ChromaKey_Enabled)
						{
							Cwrq9A2HZC.Error(Licensing.LicenseMessages.ChromaKeyLiteMessage());
							return;
						}
						this.OI7qkmv28F = 0;
					}
					if (this.Mode == VFVideoEditMode.TranscodeOnly)
					{
						try
						{
							// An existing output file is deleted up front; if that fails, the
							// error is logged and Start returns.
							if (File.Exists(this.Output_Filename))
							{
								File.Delete(this.Output_Filename);
							}
						}
						catch (Exception exception1)
						{
							Exception exception = exception1;
							Cwrq9A2HZC.Error(exception.Message);
							return;
						}
						try
						{
							// Writing a test line proves the path is writable and not locked. Any
							// failure here is reported as the file being in use, and the test file
							// is deleted again afterwards.
							FileInfo fileInfo = new FileInfo(this.Output_Filename);
							try
							{
								streamWriter = (StreamWriter) fileInfo.CreateText();
								streamWriter.WriteLine(Licensing.LicenseMessages.OutputTestLine());
							}
							finally
							{
								streamWriter.Close();
							}
						}
						catch
						{
							Cwrq9A2HZC.Error(String.Concat(this.Output_Filename, " is in use by another process. Cannot transcode."));
							return;
						}
						if (File.Exists(this.Output_Filename))
						{
							File.Delete(this.Output_Filename);
						}
					}
					// Status is set to Running before StartProcessing, so code that checks Status
					// while processing starts already sees Running.
					this.Status = VFVideoEditStatus.Running;
					this.StartProcessing();
				}
			}
			catch (Exception ex)
			{
				// Any exception elsewhere in Start is logged with the registration message as a
				// prefix and is not rethrown.
				Cwrq9A2HZC.Error(String.Concat(Licensing.LicenseMessages.log_REGISTRATION(), ex.Message));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Stop()
		{
			FilterState filterState;
			try
			{
				if (this.graphMediaControl != null)
				{
					// A zero timeout reads the state without waiting; only a Running or Paused
					// graph is stopped before it is destroyed.
					this.graphMediaControl.GetState(0, out filterState);
					if (filterState == FilterState.Running || filterState == FilterState.Paused)
					{
						this.graphMediaControl.Stop();
					}
				}
				this.Destroy_Graph();
				this.Status = VFVideoEditStatus.StopCalled;
			}
			catch
			{
				// Status becomes StopCalled even when stopping or destroying the graph throws, so
				// Video_Renderer_Update and Progress treat the editor as stopped.
				this.Status = VFVideoEditStatus.StopCalled;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Test()
		{
			// The result of the CUDA H.264 support check is discarded.
			Filter_Supported_CUDA_H264_Encoder();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> Video_Codecs()
		{
			// Returns the internal list itself, so later RefreshLists calls clear and refill the
			// same object the caller holds.
			return this.videoCodecNames;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Filters_Add(String name)
		{
			// No duplicate check is made, so the same name can be queued more than once.
			this.videoFilterNames.Add(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Filters_Clear()
		{
			this.videoFilterNames.Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Filters_Delete(String name)
		{
			// List.Remove deletes only the first matching entry, so a name added twice needs two
			// calls to disappear.
			if (this.videoFilterNames.IndexOf(name) != -1)
			{
				this.videoFilterNames.Remove(name);
			}
		}
		#endregion
	}
}
