/*
 * Finds one echo effect in the audio processors' filter lists and updates its settings, either on
 * every processor or only on the one chosen by stream index. The stream index picks the processors
 * from the audioProcessor0 to audioProcessor3 fields, and totalAudioStreams sets the upper bound
 * for that index. For each chosen processor, id is checked against the length of its Filters list.
 * The slot at id is then checked to be exactly a DSEcho, and five parameters are copied onto it.
 * Failures never reach the caller: bad input makes the method return quietly, and any exception is
 * logged.
 */
using System;
using System.Windows.Forms;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Shared;
using NAudio.Wave;
using Serilog;
using VisioForge.Tools;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

#pragma warning disable CS1591

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// id is a position in a processor's Filters list, not a filter identifier; only upper
        /// bounds on id are checked before indexing. Nothing is returned, so callers cannot tell
        /// whether any filter was actually changed.
        /// </summary>
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay, int panDelay, float wetDryMix)
        {
            // Any exception from indexing, the type checks or the property setters is caught below
            // and written to the log, never rethrown to the caller.
            try
            {
                // -1 means every stream. Any index at or above totalAudioStreams returns without a log
                // entry. Other negative values pass this check but match no case, so they also do
                // nothing.
                if (streamIndex != -1 && streamIndex >= totalAudioStreams)
                {
                    return;
                }
                // Stream indexes 0 to 3 each map to one fixed processor field, so at most four
                // streams can be adjusted here.
                switch (streamIndex)
                {
                    case -1:
                        // In the -1 case, a processor that is null or has too few filters is
                        // skipped and the loop over processors continues. For example, with id 2,
                        // processor0 holding three filters and processor1 holding one, only
                        // processor0 is updated.
                        if (audioProcessor0 != null && id < audioProcessor0.Filters.Count)
                        {
                            // The check uses exact type equality, so a subclass of DSEcho at this
                            // slot would not match. A slot holding any other filter type is left
                            // unchanged, with no log entry.
                            if (audioProcessor0.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)audioProcessor0.Filters[id]).Feedback = feedback;
                                ((DSEcho)audioProcessor0.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)audioProcessor0.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)audioProcessor0.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)audioProcessor0.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        // This repeats the processor0 block for the next processor; the four
                        // blocks are independent, so a skip in one does not stop the others.
                        if (audioProcessor1 != null && id < audioProcessor1.Filters.Count)
                        {
                            if (audioProcessor1.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)audioProcessor1.Filters[id]).Feedback = feedback;
                                ((DSEcho)audioProcessor1.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)audioProcessor1.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)audioProcessor1.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)audioProcessor1.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        if (audioProcessor2 != null && id < audioProcessor2.Filters.Count)
                        {
                            if (audioProcessor2.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)audioProcessor2.Filters[id]).Feedback = feedback;
                                ((DSEcho)audioProcessor2.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)audioProcessor2.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)audioProcessor2.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)audioProcessor2.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        if (audioProcessor3 != null && id < audioProcessor3.Filters.Count)
                        {
                            if (audioProcessor3.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)audioProcessor3.Filters[id]).Feedback = feedback;
                                ((DSEcho)audioProcessor3.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)audioProcessor3.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)audioProcessor3.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)audioProcessor3.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        // The -1 case ends here whether zero, some or all four processors were
                        // updated.
                        break;
                    // Single-stream cases return early on a null processor or an out-of-range id,
                    // and the effect is the same as reaching the break.
                    case 0:
                        if (audioProcessor0 == null)
                        {
                            return;
                        }
                        if (id >= audioProcessor0.Filters.Count)
                        {
                            return;
                        }
                        // Each property is set through a fresh cast of the same slot, so the five
                        // settings land on one filter object, in the order feedback, left delay,
                        // pan delay, right delay, wet/dry mix.
                        if (audioProcessor0.Filters[id].GetType() == typeof(DSEcho))
                        {
                            ((DSEcho)audioProcessor0.Filters[id]).Feedback = feedback;
                            ((DSEcho)audioProcessor0.Filters[id]).LeftDelay = leftDelay;
                            ((DSEcho)audioProcessor0.Filters[id]).PanDelay = panDelay;
                            ((DSEcho)audioProcessor0.Filters[id]).RightDelay = rightDelay;
                            ((DSEcho)audioProcessor0.Filters[id]).WetDryMix = wetDryMix;
                        }
                        break;
                    case 1:
                        // Case 1 nests its null test instead of returning early, but it behaves
                        // the same as case 0, because the break follows straight after.
                        if (audioProcessor1 != null)
                        {
                            if (id >= audioProcessor1.Filters.Count)
                            {
                                return;
                            }
                            if (audioProcessor1.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)audioProcessor1.Filters[id]).Feedback = feedback;
                                ((DSEcho)audioProcessor1.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)audioProcessor1.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)audioProcessor1.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)audioProcessor1.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        break;
                    case 2:
                        // Case 2 uses the early-return form of case 0; a stream index below
                        // totalAudioStreams whose processor was never created is ignored here.
                        if (audioProcessor2 == null)
                        {
                            return;
                        }
                        if (id >= audioProcessor2.Filters.Count)
                        {
                            return;
                        }
                        if (audioProcessor2.Filters[id].GetType() == typeof(DSEcho))
                        {
                            ((DSEcho)audioProcessor2.Filters[id]).Feedback = feedback;
                            ((DSEcho)audioProcessor2.Filters[id]).LeftDelay = leftDelay;
                            ((DSEcho)audioProcessor2.Filters[id]).PanDelay = panDelay;
                            ((DSEcho)audioProcessor2.Filters[id]).RightDelay = rightDelay;
                            ((DSEcho)audioProcessor2.Filters[id]).WetDryMix = wetDryMix;
                        }
                        break;
                    case 3:
                        // Case 3 mirrors case 1. It is the highest stream index this switch
                        // handles, so an index of 4 or more below totalAudioStreams reaches no
                        // case and changes nothing.
                        if (audioProcessor3 != null)
                        {
                            if (id >= audioProcessor3.Filters.Count)
                            {
                                return;
                            }
                            if (audioProcessor3.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)audioProcessor3.Filters[id]).Feedback = feedback;
                                ((DSEcho)audioProcessor3.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)audioProcessor3.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)audioProcessor3.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)audioProcessor3.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // If Logger is null, the exception is dropped without any trace. Otherwise the
                // exception message and the exception object are passed to the logger's Error
                // call.
                Logger?.Error(exception.Message, exception);
            }
        }
    }
}
