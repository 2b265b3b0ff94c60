/*
 * Discovers DeckLink capture devices through the driver's COM iterator, then fills each device's
 * video modes by briefly starting capture and listening for format-change callbacks. Enumerate
 * must run first to fill Devices, and FillFormats or FillFormat then call QueryDevice. QueryDevice
 * shares _formatDetected and _queriedDevice with VideoInputFormatChanged. The callback appends a
 * mode to the queried device and sets the flag that ends QueryDevice's wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using VisioForge.Shared.Decklink.SDK;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Decklink
{
	public class DeckLinkDeviceStorage : IDeckLinkInputCallback, IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Reset before each query and polled by QueryDevice, so only a callback for the current
        /// query ends its wait.
        /// </summary>
        private bool _formatDetected;

        /// <summary>
        /// Device whose modes are being collected; null outside a query, when callbacks fall back
        /// to the last listed device.
        /// </summary>
        private DeckLinkDevice _queriedDevice;

        public List<DeckLinkDevice> Devices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public bool InUse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public DeckLinkDeviceStorage()
        {
            Devices = new List<DeckLinkDevice>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~DeckLinkDeviceStorage()
		{
			Dispose(false);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Enumerate()
		{
			// Devices from an earlier call are disposed before the list is rebuilt.
			for (int i = 0; i < Devices.Count; i++)
			{
				Devices[i].Dispose();
			}
			Devices.Clear();

			IDeckLinkIterator iDeckLinkIterator;
			try
			{
				// If the DeckLink driver is not registered, creation throws and Devices stays
				// empty.
				// An unregistered COM class is not created: without a COM host (Mono) that aborts the runtime.
				if (!VisioForge.MediaFramework.FilterGraphTools.IsThisComObjectInstalled(DecklinkGUIDs.CLSID_CDeckLinkIterator))
				{
					return;
				}

				iDeckLinkIterator = (IDeckLinkIterator)Activator.CreateInstance(Type.GetTypeFromCLSID(DecklinkGUIDs.CLSID_CDeckLinkIterator));
			}
			catch
			{
				return;
			}

			IDeckLink deckLink;
			// Next returns 0 while devices remain; each returned interface is wrapped in a
			// DeckLinkDevice.
			while (iDeckLinkIterator.Next(out deckLink) == 0)
			{
				if (deckLink == null)
				{
					break;
				}

				Devices.Add(new DeckLinkDevice(deckLink));
			}

			// Only the iterator is released here; the device interfaces added to Devices are not
			// released by this method.
			Marshal.ReleaseComObject(iDeckLinkIterator);
			iDeckLinkIterator = null;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillFormats()
		{
			for (int i = 0; i < Devices.Count; i++)
			{
				QueryDevice((IDeckLink)Devices[i].Device, Devices[i]);
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillFormat(string deviceName)
		{
			for (int i = 0; i < Devices.Count; i++)
			{
				// Only the first device with a matching name is queried; an unknown name queries
				// nothing.
				if (Devices[i].Name == deviceName)
				{
					QueryDevice((IDeckLink)Devices[i].Device, Devices[i]);
					return;
				}
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryDevice(IDeckLink d, DeckLinkDevice deckLinkDevice)
		{
			bool flag = false;
			IDeckLinkAttributes attributes = d as IDeckLinkAttributes;
			// A failed attribute read counts as no format detection support.
			if (attributes != null && attributes.GetFlag(_BMDDeckLinkAttributeID.BMDDeckLinkSupportsInputFormatDetection, out flag) != 0)
			{
				flag = false;
			}

			IDeckLinkInput deckLinkInput = d as IDeckLinkInput;
			// Devices without an input interface are skipped, leaving SupportsFormatDetection and
			// VideoModes unchanged.
			if (deckLinkInput == null)
			{
				return;
			}

			deckLinkDevice.SupportsFormatDetection = flag;
			this._formatDetected = false;
			this._queriedDevice = deckLinkDevice;

			// The callback is registered before streams start so the first format notification
			// reaches VideoInputFormatChanged.
			deckLinkInput.SetCallback(this);

			_BMDVideoInputFlags bmdvideoInputFlags = _BMDVideoInputFlags.bmdVideoInputFlagDefault;
			if (flag)
			{
				bmdvideoInputFlags |= _BMDVideoInputFlags.bmdVideoInputEnableFormatDetection;
			}

			// NTSC 8-bit YUV is only a starting mode; a successful enable empties the old list so
			// callbacks rebuild it.
			if (deckLinkInput.EnableVideoInput(_BMDDisplayMode.bmdModeNTSC, _BMDPixelFormat.bmdFormat8BitYUV, bmdvideoInputFlags) == 0)
			{
				deckLinkDevice.VideoModes.Clear();
			}

			// If streaming cannot start, the callback is detached and VideoModes keeps whatever it
			// holds.
			if (deckLinkInput.StartStreams() != 0)
			{
				deckLinkInput.SetCallback(null);
				this._queriedDevice = null;
				InUse = false;
				return;
			}

			// Waits in 100 ms steps for a callback, giving up after 5000 ms, or 50 sleeps.
			int num = 0;
			while (!this._formatDetected && num < 5000)
			{
				Thread.Sleep(100);
				num += 100;
			}

			// No callback in time means no signal was seen, so the mode list is left empty.
			if (!this._formatDetected)
			{
				deckLinkDevice.VideoModes.Clear();
			}

			deckLinkInput.StopStreams();
			deckLinkInput.SetCallback(null);
			deckLinkInput.DisableVideoInput();
			deckLinkInput.FlushStreams();
			// Cleared so later callbacks no longer target this device.
			this._queriedDevice = null;

			Thread.Sleep(100);

			InUse = false;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
		{
			// Repeat calls do nothing once the devices have been disposed.
			if (this._disposed)
			{
				return;
			}

			for (int i = 0; i < Devices.Count; i++)
			{
				Devices[i].Dispose();
			}

			Devices.Clear();
			this._disposed = true;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void VideoInputFormatChanged(_BMDVideoInputFormatChangedEvents notificationEvents, IDeckLinkDisplayMode newDisplayMode, _BMDDetectedVideoInputFormatFlags detectedSignalFlags)
		{
			// With no devices nothing is added, but the flag below is still set.
			if (Devices.Any<DeckLinkDevice>())
			{
				string name;
				newDisplayMode.GetName(out name);
				_BMDDisplayMode mode = newDisplayMode.GetDisplayMode();
				if (!string.IsNullOrEmpty(name))
				{
					DecklinkVideoFormat decklinkVideoFormat = new DecklinkVideoFormat();
					decklinkVideoFormat.Name = name;
					decklinkVideoFormat.Mode = (DecklinkVideoMode)mode;
					decklinkVideoFormat.Width = newDisplayMode.GetWidth();
					decklinkVideoFormat.Height = newDisplayMode.GetHeight();

					long length;
					long fullNumber;
					newDisplayMode.GetFrameRate(out length, out fullNumber);
					// The DeckLink GetFrameRate call returns a frame duration and a time scale;
					// for example 1001 and 30000 give 30000 / 1001 ≈ 29.97.
					decklinkVideoFormat.FrameRate = fullNumber / (double)length;

					DeckLinkDevice target = this._queriedDevice ?? Devices[this.Devices.Count - 1];
					target.VideoModes.Add(decklinkVideoFormat);
				}
			}

			// Set even when the name is empty, so any notification ends QueryDevice's wait.
			this._formatDetected = true;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void VideoInputFrameArrived(IDeckLinkVideoInputFrame videoFrame, IDeckLinkAudioInputPacket audioPacket)
		{
		}
	}
}
