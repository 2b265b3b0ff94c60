using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.Classes;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// VideoCaptureCore - video capture component core class.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Set TrueBass audio effect parameters by ID.
        /// </summary>
        /// <param name="streamIndex">Audio stream index.</param>
        /// <param name="id">Effect ID.</param>
        /// <param name="frequency">Frequency in Hz.</param>
        /// <param name="separate">Enable separate channel processing.</param>
        /// <param name="volume">Volume.</param>
        public void Audio_Effects_TrueBass(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            try
            {
                // Only -1 (meaning every stream) or an index from 0 to VA8HkoulLA - 1 is accepted.
                // Any other value returns without a change and without logging.
                if ((streamIndex < 0 || streamIndex >= this.VA8HkoulLA) && streamIndex != -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    // The exact-type check means a subclass of TrueBass at this slot is not
                    // updated. The volume is cast to ushort with no range check, so outside
                    // 0..65535 it wraps: 65536 becomes 0 and -1 becomes 65535.
                    if ((this.KrfMumwNsZ != null) && (id < this.KrfMumwNsZ.Filters.Count) && (this.KrfMumwNsZ.Filters[id].GetType() == typeof(TrueBass)))
                    {
                        ((TrueBass)this.KrfMumwNsZ.Filters[id]).Frequency = frequency;
                        ((TrueBass)this.KrfMumwNsZ.Filters[id]).Separate = separate;
                        ((TrueBass)this.KrfMumwNsZ.Filters[id]).SetVolume((ushort)volume);
                    }

                    if ((this.xNKMVVDkft != null) && (id < this.xNKMVVDkft.Filters.Count) && (this.xNKMVVDkft.Filters[id].GetType() == typeof(TrueBass)))
                    {
                        ((TrueBass)this.xNKMVVDkft.Filters[id]).Frequency = frequency;
                        ((TrueBass)this.xNKMVVDkft.Filters[id]).Separate = separate;
                        ((TrueBass)this.xNKMVVDkft.Filters[id]).SetVolume((ushort)volume);
                    }

                    if ((this.twdMZNxaWV != null) && (id < this.twdMZNxaWV.Filters.Count) && (this.twdMZNxaWV.Filters[id].GetType() == typeof(TrueBass)))
                    {
                        ((TrueBass)this.twdMZNxaWV.Filters[id]).Frequency = frequency;
                        ((TrueBass)this.twdMZNxaWV.Filters[id]).Separate = separate;
                        ((TrueBass)this.twdMZNxaWV.Filters[id]).SetVolume((ushort)volume);
                    }

                    if ((this.hEBMyZCqJR != null) && (id < this.hEBMyZCqJR.Filters.Count) && (this.hEBMyZCqJR.Filters[id].GetType() == typeof(TrueBass)))
                    {
                        ((TrueBass)this.hEBMyZCqJR.Filters[id]).Frequency = frequency;
                        ((TrueBass)this.hEBMyZCqJR.Filters[id]).Separate = separate;
                        ((TrueBass)this.hEBMyZCqJR.Filters[id]).SetVolume((ushort)volume);
                    }
                }
                else
                {
                    // Only indices 0 to 3 map to a filter chain. A higher index that passes the
                    // range check above falls through and does nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            if ((this.KrfMumwNsZ != null) && (id < this.KrfMumwNsZ.Filters.Count) && (this.KrfMumwNsZ.Filters[id].GetType() == typeof(TrueBass)))
                            {
                                ((TrueBass)this.KrfMumwNsZ.Filters[id]).Frequency = frequency;
                                ((TrueBass)this.KrfMumwNsZ.Filters[id]).Separate = separate;
                                ((TrueBass)this.KrfMumwNsZ.Filters[id]).SetVolume((ushort)volume);
                            }
                            break;
                        case 1:
                            if ((this.xNKMVVDkft != null) && (id < this.xNKMVVDkft.Filters.Count) && (this.xNKMVVDkft.Filters[id].GetType() == typeof(TrueBass)))
                            {
                                ((TrueBass)this.xNKMVVDkft.Filters[id]).Frequency = frequency;
                                ((TrueBass)this.xNKMVVDkft.Filters[id]).Separate = separate;
                                ((TrueBass)this.xNKMVVDkft.Filters[id]).SetVolume((ushort)volume);
                            }
                            break;
                        case 2:
                            if ((this.twdMZNxaWV != null) && (id < this.twdMZNxaWV.Filters.Count) && (this.twdMZNxaWV.Filters[id].GetType() == typeof(TrueBass)))
                            {
                                ((TrueBass)this.twdMZNxaWV.Filters[id]).Frequency = frequency;
                                ((TrueBass)this.twdMZNxaWV.Filters[id]).Separate = separate;
                                ((TrueBass)this.twdMZNxaWV.Filters[id]).SetVolume((ushort)volume);
                            }
                            break;
                        case 3:
                            if ((this.hEBMyZCqJR != null) && (id < this.hEBMyZCqJR.Filters.Count) && (this.hEBMyZCqJR.Filters[id].GetType() == typeof(TrueBass)))
                            {
                                ((TrueBass)this.hEBMyZCqJR.Filters[id]).Frequency = frequency;
                                ((TrueBass)this.hEBMyZCqJR.Filters[id]).Separate = separate;
                                ((TrueBass)this.hEBMyZCqJR.Filters[id]).SetVolume((ushort)volume);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the caller gets no signal that the settings were
                // not applied. If the logger is null, the error is dropped.
                ay3sxBWpDT?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Add Decklink video renderer.
        /// </summary>
        [Localizable(false)]
        private void AddDecklinkRenderer()
        {
            TrackFeature("AddRenderer", "Decklink");
            // AudioEnabled is fixed here from whether O7Vac7sjBj is set. It later decides whether
            // an audio connection is attempted at all.
            this.uGbHwk9qND = new DSDecklinkRenderer(ay3sxBWpDT)
            {
                DisplayName = "Decklink Video Renderer",
                AudioEnabled = this.O7Vac7sjBj != null,
                UseDV = this.Decklink_Output.DVEncoding,
                AnalogOutput = this.Decklink_Output.AnalogOutput,
                AnalogOutputSMPTE = this.Decklink_Output.AnalogOutputSMPTE,
                AnalogOutputIREUSA = this.Decklink_Output.AnalogOutputIREUSA,
                AudioOutputConnectors = this.Decklink_Output.AudioOutputConnectors,
                DualLinkOutputMode = this.Decklink_Output.DualLinkOutputMode, 
                HDTVPulldownOnOutput = this.Decklink_Output.HDTVPulldownOnOutput,
                VideoOutputDownConversionMode = this.Decklink_Output.VideoOutputDownConversionMode,
                VideoOutputDownConversionModeAnalogUsed = this.Decklink_Output.VideoOutputDownConversionModeAnalogUsed,
                VideoOutputMode = this.Decklink_Output.VideoOutputMode
            };

            // If Init or InitIntf fails, the method returns with uGbHwk9qND still assigned but
            // unconnected and unbuilt. The property getters below will still reach it.
            if (!this.uGbHwk9qND.Init(this.fPNMq1sA1s))
            {
                return;
            }
            if (!this.uGbHwk9qND.InitIntf())
            {
                return;
            }
            this.uGbHwk9qND.Apply();

            // A return of 0 means the connection succeeded. Only then is the reference in
            // GBFHeKepRv released. On failure it stays held.
            if (this.uGbHwk9qND.ConnectVideoIn(this.fPNMq1sA1s, this.GBFHeKepRv) != 0) //connection Video
            {
                ay3sxBWpDT?.Error("Unable to connect Decklink video renderer to video output pin.");
                ay3sxBWpDT?.Error("Source video must be compatible with Blackmagic card supported formats.");
            }
            else if (this.GBFHeKepRv != null)
            {
                // Clearing the field after ReleaseComObject keeps later code from using a released
                // runtime callable wrapper.
                Marshal.ReleaseComObject(this.GBFHeKepRv);
                this.GBFHeKepRv = null;
            }

            if (this.uGbHwk9qND.AudioEnabled)
            {
                if (this.uGbHwk9qND.ConnectAudioIn(this.fPNMq1sA1s, this.O7Vac7sjBj) != 0) //connection Audio
                {
                    ay3sxBWpDT?.Error("Unable to connect Decklink audio renderer to audio output pin.");
                }
            }

            // Build runs even when the video or audio connection above failed.
            this.uGbHwk9qND.Build(this.fPNMq1sA1s);
        }

        /// <summary>
        /// Gets the renderer decklink current output video mode parameters.
        /// </summary>
        /// <returns>
        /// The renderer decklink current output video mode parameters.
        /// </returns>
        public DecklinkRendererProps Decklink_Output_GetVideoProps()
        {
            TrackFeature("Output.GetVideoProps", "Decklink");
            // This returns null until AddDecklinkRenderer has created the renderer.
            if (this.uGbHwk9qND != null)
            {
                // This is an explicit cast, so it throws InvalidCastException if PropsVideoIn
                // holds a different type. It passes a null through unchanged.
                return (DecklinkRendererProps)this.uGbHwk9qND.PropsVideoIn;
            }
            return null;
        }

        /// <summary>
        /// Gets the renderer decklink current output audio mode parameters.
        /// </summary>
        /// <returns>
        /// The renderer decklink current output audio mode parameters.
        /// </returns>
        public DecklinkRendererProps Decklink_Output_GetAudioProps()
        {
            TrackFeature("Output.GetAudioProps", "Decklink");
            if (this.uGbHwk9qND != null)
            {
                // This is an explicit cast, so it throws InvalidCastException if PropsAudioIn
                // holds a different type. It passes a null through unchanged.
                return (DecklinkRendererProps)this.uGbHwk9qND.PropsAudioIn;
            }
            return null;
        }
    }
}
