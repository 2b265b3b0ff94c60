/*
 * Adjusts TrueBass audio effects on up to four audio effect processors and adds a Decklink
 * renderer to the capture filter graph. The TrueBass setter maps a stream index of 0 to 3 onto
 * audioEffectsProcessor through audioEffectsProcessor4, or -1 onto all four. A filter is changed
 * only when it sits at the given id and is exactly a TrueBass. AddDecklinkRenderer configures the
 * renderer from Decklink_Output, initialises it, connects video and then optional audio, and
 * builds it. It stores the renderer in decklinkRenderer, which the two property getters read back.
 */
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
            // Any exception raised while updating a filter is caught below and logged, so the
            // caller never sees it and gets no result telling whether a change was made.
            try
            {
                // Only -1 (meaning every stream) or an index from 0 to audioEffectsStreamsCount - 1 is accepted.
                // Any other value returns without a change and without logging.
                if ((streamIndex < 0 || streamIndex >= this.audioEffectsStreamsCount) && streamIndex != -1)
                {
                    return;
                }

                // With -1 the four processors are handled one after another and independently: if
                // audioEffectsProcessor2 is null or has no TrueBass at id, processors 1, 3 and 4
                // are still updated.
                if (streamIndex == -1)
                {
                    // The exact type comparison guards the casts that follow, and a filter of a
                    // type derived from TrueBass fails it and is skipped. The (ushort) cast keeps
                    // only the low 16 bits in the default unchecked context, so a volume of 70000
                    // arrives as 4464 and -1 arrives as 65535.
                    if ((this.audioEffectsProcessor != null) && (id < this.audioEffectsProcessor.Filters.Count) && (this.audioEffectsProcessor.Filters[id].GetType() == typeof(TrueBass)))
                    {
                        ((TrueBass)this.audioEffectsProcessor.Filters[id]).Frequency = frequency;
                        ((TrueBass)this.audioEffectsProcessor.Filters[id]).Separate = separate;
                        ((TrueBass)this.audioEffectsProcessor.Filters[id]).SetVolume((ushort)volume);
                    }

                    // Same update as above, applied to the second processor with the same id.
                    if ((this.audioEffectsProcessor2 != null) && (id < this.audioEffectsProcessor2.Filters.Count) && (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(TrueBass)))
                    {
                        ((TrueBass)this.audioEffectsProcessor2.Filters[id]).Frequency = frequency;
                        ((TrueBass)this.audioEffectsProcessor2.Filters[id]).Separate = separate;
                        ((TrueBass)this.audioEffectsProcessor2.Filters[id]).SetVolume((ushort)volume);
                    }

                    if ((this.audioEffectsProcessor3 != null) && (id < this.audioEffectsProcessor3.Filters.Count) && (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(TrueBass)))
                    {
                        ((TrueBass)this.audioEffectsProcessor3.Filters[id]).Frequency = frequency;
                        ((TrueBass)this.audioEffectsProcessor3.Filters[id]).Separate = separate;
                        ((TrueBass)this.audioEffectsProcessor3.Filters[id]).SetVolume((ushort)volume);
                    }

                    if ((this.audioEffectsProcessor4 != null) && (id < this.audioEffectsProcessor4.Filters.Count) && (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(TrueBass)))
                    {
                        ((TrueBass)this.audioEffectsProcessor4.Filters[id]).Frequency = frequency;
                        ((TrueBass)this.audioEffectsProcessor4.Filters[id]).Separate = separate;
                        ((TrueBass)this.audioEffectsProcessor4.Filters[id]).SetVolume((ushort)volume);
                    }
                }
                else
                {
                    // The range check has already passed, so an index of 4 or more can reach this
                    // switch only when audioEffectsStreamsCount is above 4, and it then matches no
                    // case and changes nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            // Stream 0 corresponds to the first processor, which has no numeric
                            // suffix, while streams 1 to 3 use the suffixes 2 to 4.
                            if ((this.audioEffectsProcessor != null) && (id < this.audioEffectsProcessor.Filters.Count) && (this.audioEffectsProcessor.Filters[id].GetType() == typeof(TrueBass)))
                            {
                                ((TrueBass)this.audioEffectsProcessor.Filters[id]).Frequency = frequency;
                                ((TrueBass)this.audioEffectsProcessor.Filters[id]).Separate = separate;
                                ((TrueBass)this.audioEffectsProcessor.Filters[id]).SetVolume((ushort)volume);
                            }
                            break;
                        case 1:
                            if ((this.audioEffectsProcessor2 != null) && (id < this.audioEffectsProcessor2.Filters.Count) && (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(TrueBass)))
                            {
                                ((TrueBass)this.audioEffectsProcessor2.Filters[id]).Frequency = frequency;
                                ((TrueBass)this.audioEffectsProcessor2.Filters[id]).Separate = separate;
                                ((TrueBass)this.audioEffectsProcessor2.Filters[id]).SetVolume((ushort)volume);
                            }
                            break;
                        case 2:
                            if ((this.audioEffectsProcessor3 != null) && (id < this.audioEffectsProcessor3.Filters.Count) && (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(TrueBass)))
                            {
                                ((TrueBass)this.audioEffectsProcessor3.Filters[id]).Frequency = frequency;
                                ((TrueBass)this.audioEffectsProcessor3.Filters[id]).Separate = separate;
                                ((TrueBass)this.audioEffectsProcessor3.Filters[id]).SetVolume((ushort)volume);
                            }
                            break;
                        case 3:
                            if ((this.audioEffectsProcessor4 != null) && (id < this.audioEffectsProcessor4.Filters.Count) && (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(TrueBass)))
                            {
                                ((TrueBass)this.audioEffectsProcessor4.Filters[id]).Frequency = frequency;
                                ((TrueBass)this.audioEffectsProcessor4.Filters[id]).Separate = separate;
                                ((TrueBass)this.audioEffectsProcessor4.Filters[id]).SetVolume((ushort)volume);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // When logger is null the exception is dropped with no trace.
                logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Add Decklink video renderer.
        /// </summary>
        [Localizable(false)]
        private void AddDecklinkRenderer()
        {
            TrackFeature("AddRenderer", "Decklink");
            // AudioEnabled is fixed here from whether audioOutputPin is set. It later decides whether
            // an audio connection is attempted at all.
            this.decklinkRenderer = new DSDecklinkRenderer(logger)
            {
                DisplayName = "Decklink Video Renderer",
                AudioEnabled = this.audioOutputPin != null,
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

            // If Init or InitIntf fails, the method returns with decklinkRenderer still assigned but
            // unconnected and unbuilt. The property getters below will still reach it.
            if (!this.decklinkRenderer.Init(this.filterGraph))
            {
                // Neither initialisation failure is logged, and the caller gets no result, so
                // failure is silent apart from the missing output.
                return;
            }
            if (!this.decklinkRenderer.InitIntf())
            {
                return;
            }
            // Apply runs only after both initialisation steps succeed and before any pin is
            // connected.
            this.decklinkRenderer.Apply();

            // A return of 0 means the connection succeeded. Only then is the reference in
            // videoPin released. On failure it stays held.
            if (this.decklinkRenderer.ConnectVideoIn(this.filterGraph, this.videoPin) != 0) //connection Video
            {
                // A failed video connection does not stop the method: the audio connection and
                // Build below still run.
                logger?.Error("Unable to connect Decklink video renderer to video output pin.");
                logger?.Error("Source video must be compatible with Blackmagic card supported formats.");
            }
            else if (this.videoPin != null)
            {
                // Once the graph holds the connection, the core's own COM reference to the
                // upstream pin is released. Clearing the field then keeps later code from reaching
                // the released object through it.
                Marshal.ReleaseComObject(this.videoPin);
                this.videoPin = null;
            }

            // This flag was set from audioOutputPin when the renderer was created, so audio is
            // attempted only if an audio pin existed at that time.
            if (this.decklinkRenderer.AudioEnabled)
            {
                if (this.decklinkRenderer.ConnectAudioIn(this.filterGraph, this.audioOutputPin) != 0) //connection Audio
                {
                    // Unlike the video path, audioOutputPin is not released here even when the
                    // connection succeeds.
                    logger?.Error("Unable to connect Decklink audio renderer to audio output pin.");
                }
            }

            // Build is reached whenever initialisation succeeded, whether or not the video and
            // audio connections worked.
            this.decklinkRenderer.Build(this.filterGraph);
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
            // A null return means AddDecklinkRenderer has not run. A non-null result can still
            // come from a renderer whose initialisation failed, as noted in AddDecklinkRenderer.
            if (this.decklinkRenderer != null)
            {
                // The cast assumes PropsVideoIn holds a DecklinkRendererProps, and an object of
                // another type would throw here because there is no catch.
                return (DecklinkRendererProps)this.decklinkRenderer.PropsVideoIn;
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
            // The feature is recorded even when no renderer exists and null is returned.
            TrackFeature("Output.GetAudioProps", "Decklink");
            if (this.decklinkRenderer != null)
            {
                // Read from the audio side of the renderer, whether or not an audio connection was
                // attempted or succeeded.
                return (DecklinkRendererProps)this.decklinkRenderer.PropsAudioIn;
            }
            return null;
        }
    }
}
