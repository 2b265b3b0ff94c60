/*
 * Applies true-bass settings to a filter that already exists in one or all of four audio
 * processors, and exposes the stored list of transition names. The stream index picks the
 * processor: 0 to 3 map to _audioProcessor_1 to _audioProcessor_4, and -1 targets every processor
 * that is not null. In each chosen processor, the filter at position id gets its frequency,
 * separate flag and volume only if its runtime type is exactly TrueBass; otherwise nothing
 * changes. Exceptions are logged rather than thrown.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using VisioForge.MediaFramework.DSP;
using System.Windows.Forms;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Contains VisioForge Core Video Edit class.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Set a voice effect: true bass
        /// </summary>
        /// <param name="streamIndex"></param>
        /// <param name="id">Effect id</param>
        /// <param name="frequency">Base frequency</param>
        /// <param name="separate">Separate bass</param>
        /// <param name="volume">Bass volume</param>
        public void Audio_Effects_TrueBass(int streamIndex, int id, int frequency, bool separate, int volume)
        {
            // DSP
            try
            {
                // The index must lie from 0 to _audioStreamsCount - 1, so with a count of 2 an
                // index of 3 is skipped even though a case exists for it. The value -1 goes to the
                // all-processors branch, and any other value does nothing.
                if (streamIndex < _audioStreamsCount && streamIndex >= 0)
                {
                    // Each case addresses one processor field, with the stream index one lower
                    // than the field's suffix (index 0 uses _audioProcessor_1).
                    switch (streamIndex)
                    {
                        case 0:
                            // A null processor means this stream has no DSP chain, so the call is
                            // silently ignored.
                            if (_audioProcessor_1 != null)
                            {
                                // Only the upper bound of id is checked here. The exact GetType
                                // comparison means a subclass of TrueBass is not updated. The
                                // ushort cast keeps the low 16 bits in an unchecked context, so a
                                // volume of 70000 becomes 4464.
                                if (id < _audioProcessor_1.Filters.Count)
                                    if (_audioProcessor_1.Filters[id].GetType() == typeof(TrueBass))
                                    {
                                        ((TrueBass)_audioProcessor_1.Filters[id]).Frequency = frequency;
                                        ((TrueBass)_audioProcessor_1.Filters[id]).Separate = separate;
                                        ((TrueBass)_audioProcessor_1.Filters[id]).SetVolume((ushort)volume);
                                    }
                            }

                            break;
                        case 1:
                            // The same bounds and exact-type checks as stream 0 apply, this time
                            // against the second processor.
                            if (_audioProcessor_2 != null)
                            {
                                if (id < _audioProcessor_2.Filters.Count)
                                    if (_audioProcessor_2.Filters[id].GetType() == typeof(TrueBass))
                                    {
                                        ((TrueBass)_audioProcessor_2.Filters[id]).Frequency = frequency;
                                        ((TrueBass)_audioProcessor_2.Filters[id]).Separate = separate;
                                        ((TrueBass)_audioProcessor_2.Filters[id]).SetVolume((ushort)volume);
                                    }
                            }

                            break;
                        case 2:
                            // The same checks are applied to the third processor.
                            if (_audioProcessor_3 != null)
                            {
                                if (id < _audioProcessor_3.Filters.Count)
                                    if (_audioProcessor_3.Filters[id].GetType() == typeof(TrueBass))
                                    {
                                        ((TrueBass)_audioProcessor_3.Filters[id]).Frequency = frequency;
                                        ((TrueBass)_audioProcessor_3.Filters[id]).Separate = separate;
                                        ((TrueBass)_audioProcessor_3.Filters[id]).SetVolume((ushort)volume);
                                    }
                            }

                            break;
                        case 3:
                            // The same checks are applied to the fourth processor.
                            if (_audioProcessor_4 != null)
                            {
                                if (id < _audioProcessor_4.Filters.Count)
                                    if (_audioProcessor_4.Filters[id].GetType() == typeof(TrueBass))
                                    {
                                        ((TrueBass)_audioProcessor_4.Filters[id]).Frequency = frequency;
                                        ((TrueBass)_audioProcessor_4.Filters[id]).Separate = separate;
                                        ((TrueBass)_audioProcessor_4.Filters[id]).SetVolume((ushort)volume);
                                    }
                            }

                            break;
                    }
                }
                else if (streamIndex == -1)
                {
                    // In the all-streams branch each processor is checked on its own, so a null or
                    // mismatched one does not stop the others. An exception from one, however,
                    // skips all later processors, because the catch wraps the whole method.
                    if (_audioProcessor_1 != null)
                    {
                        if (id < _audioProcessor_1.Filters.Count)
                            if (_audioProcessor_1.Filters[id].GetType() == typeof(TrueBass))
                            {
                                ((TrueBass)_audioProcessor_1.Filters[id]).Frequency = frequency;
                                ((TrueBass)_audioProcessor_1.Filters[id]).Separate = separate;
                                ((TrueBass)_audioProcessor_1.Filters[id]).SetVolume((ushort)volume);
                            }
                    }

                    // This uses the same id for the second processor, so the filter at that
                    // position must also be a TrueBass there to be updated.
                    if (_audioProcessor_2 != null)
                    {
                        if (id < _audioProcessor_2.Filters.Count)
                            if (_audioProcessor_2.Filters[id].GetType() == typeof(TrueBass))
                            {
                                ((TrueBass)_audioProcessor_2.Filters[id]).Frequency = frequency;
                                ((TrueBass)_audioProcessor_2.Filters[id]).Separate = separate;
                                ((TrueBass)_audioProcessor_2.Filters[id]).SetVolume((ushort)volume);
                            }
                    }

                    if (_audioProcessor_3 != null)
                    {
                        if (id < _audioProcessor_3.Filters.Count)
                            if (_audioProcessor_3.Filters[id].GetType() == typeof(TrueBass))
                            {
                                ((TrueBass)_audioProcessor_3.Filters[id]).Frequency = frequency;
                                ((TrueBass)_audioProcessor_3.Filters[id]).Separate = separate;
                                ((TrueBass)_audioProcessor_3.Filters[id]).SetVolume((ushort)volume);
                            }
                    }

                    if (_audioProcessor_4 != null)
                    {
                        if (id < _audioProcessor_4.Filters.Count)
                            if (_audioProcessor_4.Filters[id].GetType() == typeof(TrueBass))
                            {
                                ((TrueBass)_audioProcessor_4.Filters[id]).Frequency = frequency;
                                ((TrueBass)_audioProcessor_4.Filters[id]).Separate = separate;
                                ((TrueBass)_audioProcessor_4.Filters[id]).SetVolume((ushort)volume);
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging only happens when a logger is set, and the method then returns normally.
                // The caller gets no signal of whether any filter was changed.
                _log?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets transition names.
        /// </summary>
        /// <returns>List of transition names.</returns>
        public List<string> Video_Transition_Names()
        {
            // This returns the field itself rather than a copy, so changes the caller makes to the
            // list are seen by this object and by every later caller.
            return _transitionNames;
        }
    }
}
