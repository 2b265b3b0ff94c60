/*
 * Builds the rendering and source-setup parts of the slave's DirectShow graph. One video pin is
 * fanned out through an infinite tee: tee output 1 feeds the main screen and outputs 2 onward feed
 * the entries of screenList in order. The audio renderer is fed from whichever audio tee exists,
 * and the pin taken for it is released once the connection attempt is over. GetFiltersList asks
 * the system filter mapper for filters that accept or produce given media types and keeps only the
 * names also present in a caller's list. ConfigureSourceSpecific copies the slave's capture
 * settings onto a capture source object.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoCapture
{
	using System.Collections.Generic;

	using VisioForge.Types;

    #region VideoCaptureSlave

    public sealed partial class VideoCaptureSlave : IDisposable
    {
		#region Multiscreen support

		/// <summary>
		///     Configures the multiscreen.
		/// </summary>
		/// <param name="aInput">The ainput.</param>
		private void ConfigureMultiscreen(IPin aInput)
	    {
		const string filterName = "Main";
		LogGraphStep(nameof (ConfigureMultiscreen), filterName);

		// The tee is stored in a field because ConnectScreens reads it afterwards to get one
		// output pin per extra screen.
		this.multiscreenTee = new VisioForge.MediaFramework.Classes.DSInfTee()
		{
			Name = "Screen Inf Tee"
		};

		// If Init fails the method returns before any connection is made, so neither the main
		// screen nor the extra screens are wired, yet multiscreenTee is still assigned.
		if (!this.multiscreenTee.Init(this.filterGraph))
			return;

		// Connection failures here and below are only logged; the method goes on and tries the
		// remaining connections anyway.
		int hr = this.multiscreenTee.ConnectIn(this.filterGraph, aInput);

		if (hr != 0)
			_logger.Info("Cannot connect screen inf tee.");

		IPin outPin1 = null;
		IPin inPin1 = null;
		// Output pin 1 of the tee is reserved for the main screen; ConnectScreens starts at pin 2.
		this.multiscreenTee.GetOutPin(1, out outPin1);
		this.dsMainScreen.GetInPin(1, out inPin1);
		hr = this.filterGraph.Connect(outPin1, inPin1);

		if (hr != 0)
			_logger.Info("Cannot connect main screen.");

		// The local pin references are released whether or not Connect succeeded, and the null
		// checks cover a GetOutPin or GetInPin that returned no pin.
		if (inPin1 != null)
			Marshal.ReleaseComObject(inPin1);
		if (outPin1 != null)
			Marshal.ReleaseComObject(outPin1);

		this.ConnectScreens();
		}

	    /// <summary>
	    /// For each screen, copies the slave's renderer settings, creates its renderer in the
	    /// graph, connects a tee output to its input pin 1 and then calls UpdateRenderer. With
	    /// three screens, tee outputs 2, 3 and 4 are used.
	    /// </summary>
	    private void ConnectScreens()
	    {
		    IPin outPin2 = (IPin) null;
		    IPin inPin = (IPin) null;
		    // The byte index caps the loop at 255 screens; with 256 or more entries screenIndex wraps to 0
		    // and the loop never ends.
		    for (byte screenIndex = 0; screenIndex < this.screenList.Count; screenIndex++)
		    {
			    var dsScreen = this.screenList[screenIndex];

			    // These settings are assigned before InitRenderer, so the renderer is created with
			    // the current deinterlace, size and renderer choice.
			    dsScreen.DeinterlaceMode = this.Video_Renderer_Deinterlace_Mode;
			    dsScreen.DeinterlaceUseDefault = this.Video_Renderer_Deinterlace_UseDefault;
			    dsScreen.Height = this.VideoInHeight;
			    dsScreen.Width = this.VideoInWidth;
			    dsScreen.Renderer = this.Video_Renderer;

                dsScreen.InitRenderer(this.filterGraph, 0);

			    dsScreen.GetInPin(1, out inPin);
			    // The offset of 2 skips the main screen's pin 1: the screen at index 2 gets tee
			    // output pin 4.
			    this.multiscreenTee.GetOutPin(screenIndex + 2, out outPin2);
			    int hr = this.filterGraph.Connect(outPin2, inPin);

			    if (hr != 0)
				    _logger.Info("Cannot connect screen [" + screenIndex + "].");

			    if (inPin != null)
				    Marshal.ReleaseComObject(inPin);
			    if (outPin2 != null)
				    Marshal.ReleaseComObject(outPin2);

			    // UpdateRenderer is called even when the connection above failed.
			    dsScreen.UpdateRenderer(this.filterGraph);
		    }
	    }

		#endregion



        #region ConnectAudioRenderer

        /// <summary>
        /// Picks the audio source pin: output 2 of the smart tee if there is one; otherwise the
        /// infinite tee's output 3 when it has more than three pins, else its output 2. For
        /// example, PinsCount 4 gives pin 3 and PinsCount 3 gives pin 2.
        /// </summary>
        private void ConnectAudioRenderer()
        {
            LogGraphStep("ConnectAudioRenderder", "Main");

            if (this.dsAudioSmartTee != null)
            {
                // _audioOutputPin may still hold a pin from an earlier build, so it is released before
                // being overwritten by GetOutPin.
                if (this._audioOutputPin != null)
                {
                    Marshal.ReleaseComObject(this._audioOutputPin);
                    this._audioOutputPin = null;
                }

                // get from tee
				this.dsAudioSmartTee.GetOutPin(2, out this._audioOutputPin);
            }
            else if (this.dsAudioInfTee != null)
            {
                // release unused medium
                if (this._audioOutputPin != null)
                {
                    Marshal.ReleaseComObject(this._audioOutputPin);
                    this._audioOutputPin = null;
                }

                if (this.dsAudioInfTee.PinsCount() > 3)
                    this.dsAudioInfTee.GetOutPin(3, out this._audioOutputPin);
                else
                    this.dsAudioInfTee.GetOutPin(2, out this._audioOutputPin);
            }

            // If neither tee exists, _audioOutputPin is null here and the renderer receives no source
            // pin.
            this.audioOutputRenderer.ConnectIn(this.filterGraph, this._audioOutputPin, false, false, null);

            // The field is released and cleared after the connect call, so it holds a pin only
            // while this method runs.
            if (this._audioOutputPin != null)
            {
                Marshal.ReleaseComObject(this._audioOutputPin);
                this._audioOutputPin = null;
            }
        }

        #endregion
      
        #region Device list functions

        /// <summary>
        /// Clears o, asks a FilterMapper2 for filters matching the media types chosen by e, reads
        /// each one's FriendlyName and adds it to o only when that name is also in filters. A value
        /// of e with no case leaves o empty.
        /// </summary>
        private static void GetFiltersList(VFSpecialFilterType e, List<string> filters, ref List<string> o)
        {
			IEnumMoniker enumMoniker = null;
			// Types are stored as major-type/subtype pairs, so 20 slots hold up to 10 input pairs
			// and 6 slots up to 3 output pairs; the count passed to EnumMatchingFilters is the
			// number of pairs, not slots.
			Guid[] inputTypes = new Guid[20];
			Guid[] outputTypes = new Guid[6];
			IntPtr fetchedCountPtr = IntPtr.Zero;
			IMoniker[] rgelt = new IMoniker[1];
			o.Clear();
			IFilterMapper2 filterMapper2 = (IFilterMapper2) new FilterMapper2();
			switch (e)
			{
				case VFSpecialFilterType.VIDEOMPEG2:
					inputTypes[0] = MediaType.Video;
					inputTypes[1] = MediaSubType.MPEG1Payload;
					inputTypes[2] = MediaType.Video;
					inputTypes[3] = MediaSubType.Mpeg2Video;
					inputTypes[4] = MediaType.Video;
					inputTypes[5] = MediaSubType.MPEG1Video;
					outputTypes[0] = MediaType.Stream;
					outputTypes[1] = MediaSubType.Mpeg2Transport;
					outputTypes[2] = MediaType.Stream;
					outputTypes[3] = MediaSubType.Mpeg2Program;
					// Three input pairs (MPEG-1 payload, MPEG-2 video, MPEG-1 video) and two
					// output pairs (transport and program stream) are matched.
					filterMapper2.EnumMatchingFilters(out enumMoniker, 0, true, Merit.DoNotUse, true, 3, inputTypes, (RegPinMedium) null, DsGuid.Empty, false, true, 2, outputTypes, (RegPinMedium) null, DsGuid.Empty);
					break;
				case VFSpecialFilterType.STREAMMPEG2:
					inputTypes[0] = MediaType.Stream;
					inputTypes[1] = MediaSubType.Mpeg2Transport;
					inputTypes[2] = MediaType.Stream;
					inputTypes[3] = MediaSubType.Mpeg2Program;
					outputTypes[0] = MediaType.Video;
					outputTypes[1] = MediaSubType.MPEG1Payload;
					outputTypes[2] = MediaType.Video;
					outputTypes[3] = MediaSubType.Mpeg2Video;
					outputTypes[4] = MediaType.Video;
					outputTypes[5] = MediaSubType.MPEG1Video;
					// This case passes no output types, so outputTypes is filled but not used and
					// matching goes by input types only.
					filterMapper2.EnumMatchingFilters(out enumMoniker, 0, true, Merit.DoNotUse, true, 2, inputTypes, (RegPinMedium) null, DsGuid.Empty, false, true, 0, (Guid[]) null, (RegPinMedium) null, DsGuid.Empty);
					break;
				case VFSpecialFilterType.VIDEOMPEG1:
					inputTypes[0] = MediaType.Video;
					inputTypes[1] = MediaSubType.MPEG1Payload;
					inputTypes[2] = MediaType.Video;
					inputTypes[3] = MediaSubType.Mpeg2Video;
					inputTypes[4] = MediaType.Video;
					inputTypes[5] = MediaSubType.MPEG1Video;
					outputTypes[0] = MediaType.Video;
					// In EnumMatchingFilters a subtype of Guid.Empty matches any subtype, so this
					// asks for any video output.
					outputTypes[1] = Guid.Empty;
					filterMapper2.EnumMatchingFilters(out enumMoniker, 0, true, Merit.DoNotUse, true, 3, inputTypes, (RegPinMedium) null, DsGuid.Empty, false, true, 1, outputTypes, (RegPinMedium) null, DsGuid.Empty);
					break;
				case VFSpecialFilterType.AUDIOMPEG1:
					inputTypes[0] = MediaType.Audio;
					inputTypes[1] = MediaSubType.DolbyAC3;
					inputTypes[2] = MediaType.Audio;
					inputTypes[3] = MediaSubType.MPEG1AudioPayload;
					inputTypes[4] = MediaType.Audio;
					inputTypes[5] = MediaSubType.MPEG1Audio;
					inputTypes[6] = MediaType.Audio;
					inputTypes[7] = MediaSubType.Mpeg2Audio;
					inputTypes[8] = MediaType.Audio;
					inputTypes[9] = MediaSubType.MPEG1Packet;
					inputTypes[10] = MediaType.Audio;
					inputTypes[11] = MediaSubType.MPEG1Payload;
					inputTypes[12] = MediaType.Audio;
					inputTypes[13] = new Guid("e06d8032-db46-11cf-b4d1-00805f6cbbea");
					inputTypes[14] = new Guid("e06d8020-db46-11cf-b4d1-00805f6cbbea");
					inputTypes[15] = MediaSubType.DolbyAC3;
					inputTypes[16] = new Guid("e06d8020-db46-11cf-b4d1-00805f6cbbea");
					inputTypes[17] = new Guid("e06d8032-db46-11cf-b4d1-00805f6cbbea");
					inputTypes[18] = new Guid("e06d8020-db46-11cf-b4d1-00805f6cbbea");
					inputTypes[19] = MediaSubType.Mpeg2Audio;
					outputTypes[0] = MediaType.Audio;
					outputTypes[1] = MediaSubType.PCM;
					// Ten pairs are passed, which covers all 20 slots of inputTypes.
					filterMapper2.EnumMatchingFilters(out enumMoniker, 0, true, Merit.DoNotUse, true, 10, inputTypes, (RegPinMedium) null, DsGuid.Empty, false, true, 1, outputTypes, (RegPinMedium) null, DsGuid.Empty);
					break;
				case VFSpecialFilterType.SPDIF:
					outputTypes[0] = MediaType.Stream;
					outputTypes[1] = Guid.Empty;
					// No input types are required here; only a stream output of any subtype.
					filterMapper2.EnumMatchingFilters(out enumMoniker, 0, true, Merit.DoNotUse, true, 0, (Guid[]) null, (RegPinMedium) null, DsGuid.Empty, false, true, 1, outputTypes, (RegPinMedium) null, DsGuid.Empty);
					break;
				case VFSpecialFilterType.PCM:
					inputTypes[0] = MediaType.Audio;
					inputTypes[1] = MediaSubType.PCM;
					outputTypes[0] = MediaType.Audio;
					outputTypes[1] = Guid.Empty;
					filterMapper2.EnumMatchingFilters(out enumMoniker, 0, true, Merit.DoNotUse, true, 1, inputTypes, (RegPinMedium) null, DsGuid.Empty, false, true, 1, outputTypes, (RegPinMedium) null, DsGuid.Empty);
					break;
				case VFSpecialFilterType.VIDEOVMR9REN:
					inputTypes[0] = MediaType.Video;
					inputTypes[1] = MediaSubType.RGB24;
					inputTypes[2] = MediaType.Video;
					inputTypes[3] = MediaSubType.RGB32;
					inputTypes[4] = MediaType.Video;
					inputTypes[5] = MediaSubType.YUYV;
					inputTypes[6] = MediaType.Video;
					inputTypes[7] = MediaSubType.YUY2;
					inputTypes[8] = MediaType.Video;
					inputTypes[9] = MediaSubType.IYUV;
					inputTypes[10] = MediaType.Video;
					inputTypes[11] = MediaSubType.RGB555;
					inputTypes[12] = MediaType.Video;
					inputTypes[13] = MediaSubType.Y41P;
					inputTypes[14] = MediaType.Video;
					inputTypes[15] = MediaSubType.Y411;
					outputTypes[0] = MediaType.Video;
					outputTypes[1] = Guid.Empty;
					// Eight input pairs of uncompressed video formats are matched against any
					// video output.
					filterMapper2.EnumMatchingFilters(out enumMoniker, 0, true, Merit.DoNotUse, true, 8, inputTypes, (RegPinMedium) null, DsGuid.Empty, false, true, 1, outputTypes, (RegPinMedium) null, DsGuid.Empty);
					break;
			}
			if (enumMoniker != null)
			{
				// Next fetches one moniker per call; the loop stops as soon as Next returns
				// anything other than 0, which includes reaching the end of the list.
				while (enumMoniker.Next(1, rgelt, fetchedCountPtr) == 0)
				{
					if (rgelt[0] != null)
					{
						Guid propBagIid = typeof (IPropertyBag).GUID;
						// The moniker's storage is bound as a property bag, from which the
						// registered FriendlyName is read.
						rgelt[0].BindToStorage((IBindCtx) null, (IMoniker) null, ref propBagIid, out object btsObject);
						if (btsObject is IPropertyBag propertyBag)
						{
							propertyBag.Read("FriendlyName", out object varBag, (IErrorLog) null);
							string strA = varBag.ToString();
							// IndexOf uses the default string comparison, so names must match
							// exactly, case included. Two filters with the same name add that name
							// twice.
							if (filters.IndexOf(strA) != -1)
								o.Add(strA);
							Marshal.ReleaseComObject(propertyBag);
						}
						Marshal.ReleaseComObject(rgelt[0]);
					}
				}
			}

			if (filterMapper2 != null)
				Marshal.ReleaseComObject(filterMapper2);
        }

		#endregion

		/// <summary>
		/// Maps Output_Format to a direct capture format, then copies device, output and decoder
		/// settings onto source. Any format outside the six direct capture cases leaves
		/// DirectCapture false and the format None.
		/// </summary>
		private void ConfigureSourceSpecific(ref DSVideoCaptureSource source)
		{
			VFDirectCaptureFormat format = VFDirectCaptureFormat.None;
			bool directCapture = false;
			if (this.Output_Format == VFVideoCaptureOutputFormat.DirectCaptureDV)
			{
				format = VFDirectCaptureFormat.DV;
				directCapture = true;
			}
			else if (this.Output_Format == VFVideoCaptureOutputFormat.DirectCaptureMPEG)
			{
				format = VFDirectCaptureFormat.MPEG;
				directCapture = true;
			}
			else if (this.Output_Format == VFVideoCaptureOutputFormat.DirectCaptureAVI)
			{
				format = VFDirectCaptureFormat.AVI;
				directCapture = true;
			}
			else if (this.Output_Format == VFVideoCaptureOutputFormat.DirectCaptureMKV)
			{
				format = VFDirectCaptureFormat.MKV;
				directCapture = true;
			}
			else if (this.Output_Format == VFVideoCaptureOutputFormat.DirectCaptureMP4)
			{
				format = VFDirectCaptureFormat.MP4;
				directCapture = true;
			}
			else if (this.Output_Format == VFVideoCaptureOutputFormat.DirectCaptureASF)
			{
				format = VFDirectCaptureFormat.ASF;
				directCapture = true;
			}

			source.DirectCapture = directCapture;
			source.DevicesProfiles = this.deviceProfiles;
			source.Name = this.Video_CaptureDevice;
			// Preview is true only in VideoPreview mode, so every other mode configures the source
			// without preview.
			source.Preview = this.Mode == VFVideoCaptureMode.VideoPreview;
			source.DirectCaptureFormat = format;

			source.InternalMPEGEncoder = this.Video_CaptureDevice_InternalMPEGEncoder_Name;
			source.MPEGAudioDecoder = this.MPEG_Audio_Decoder;
			source.MPEGVideoDecoder = this.MPEG_Video_Decoder;

			// The output file name is copied in every mode, including preview.
			source.Filename = this.Output_Filename;
			source.DVDecVideoRes = this.DV_Decoder_Video_Resolution;
		}
	}
	#endregion
}
