// Members the capture controls (034's WinForms and 035's WPF VideoCapture) forward to and no piece of the Core
// declared: each written from the controls' callers and done through the Core's own state.
using System;
using System.Collections.Generic;
using System.Linq;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Raised when a capture or preview has stopped (the notice the stop raises).
        /// </summary>
        public event EventHandler<EventArgs> OnStop
        {
            add { this.onStop += value; }
            remove { this.onStop -= value; }
        }

        /// <summary>
        /// Returns the list of audio capture devices.
        /// </summary>
        public List<AudioCaptureDeviceInfo> Audio_CaptureDevices()
        {
            try
            {
                return this.mediaDevices.AudioCaptureDevices;
            }
            catch
            {
                return new List<AudioCaptureDeviceInfo>();
            }
        }

        /// <summary>
        /// Fills the formats of the selected video capture device (Video_CaptureDevice).
        /// </summary>
        public void Video_CaptureDevice_Formats_Fill()
        {
            this._videoCaptureFormats = this.Video_CaptureDevices().FirstOrDefault(d => d.Name == this.Video_CaptureDevice)?.VideoFormats ?? new List<string>();
        }

        /// <summary>
        /// Gets the formats the last Video_CaptureDevice_Formats_Fill found.
        /// </summary>
        public List<string> Video_CaptureDevice_Formats() => this._videoCaptureFormats;

        /// <summary>
        /// Fills the frame rates of the selected video capture device.
        /// </summary>
        public void Video_CaptureDevice_FrameRates_Fill()
        {
            this._videoFrameRates = this.Video_CaptureDevices().FirstOrDefault(d => d.Name == this.Video_CaptureDevice)?.VideoFrameRates ?? new List<string>();
        }

        /// <summary>
        /// Gets the frame rates the last Video_CaptureDevice_FrameRates_Fill found.
        /// </summary>
        public List<string> Video_CaptureDevice_FrameRates() => this._videoFrameRates;

        /// <summary>
        /// Adds a video effect; the frames get it while Video_Effects_Enabled is on.
        /// </summary>
        public void Video_Effects_Add(IVFVideoEffect effect)
        {
            lock (this._videoEffectsLock)
            {
                this.videoEffectsList.Add(effect);
            }
        }

        /// <summary>
        /// Gets the video effect of that name, or null.
        /// </summary>
        public IVFVideoEffect Video_Effects_Get(string name)
        {
            lock (this._videoEffectsLock)
            {
                return this.videoEffectsList.FirstOrDefault(e => e.Name == name);
            }
        }

        /// <summary>
        /// Removes all video effects.
        /// </summary>
        public void Video_Effects_Clear()
        {
            lock (this._videoEffectsLock)
            {
                this.videoEffectsList.Clear();
            }
        }
    }
}
