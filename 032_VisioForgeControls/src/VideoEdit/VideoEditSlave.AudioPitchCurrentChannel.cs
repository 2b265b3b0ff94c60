/*
 * Writes settings onto audio effect filters that already sit in eight per-stream filter lists, one
 * list per audio stream field of this class. Each of the three methods takes a stream index and a
 * filter id, finds the filter at that id in the chosen list, and sets one group of its properties:
 * pitch scale, pitch shift, or the channel it acts on. A stream index of -1 applies the same
 * values to every stream whose list is long enough to hold that id. Nothing is created, added or
 * returned, so a filter must already exist at the id before a call has any effect. Every exception
 * raised inside a method is swallowed.
 */
namespace VisioForge.Controls.VideoEdit
{
    #region Import

    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.Types;
    #endregion

    /// <summary>
    /// Video Editor Slave class.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Adjust audio pitch scale.
        /// </summary>
        /// <param name="streamIndex">Stream index (0 - 7). -1 - apply to all streams.</param>
        /// <param name="id">Filter id.</param>
        /// <param name="fftSize">FFT size.</param>
        /// <param name="pitch">Pitch parameter.</param>
        /// <param name="quality">Quality parameter.</param>
        /// <param name="separate">Separate filters flag.</param>
        public void Audio_Effects_PitchScale(int streamIndex, int id, VFFFTSize fftSize, int pitch, byte quality, bool separate)
        {
            // Each of the eight stream fields holds its own filter list, and the switch below
            // fixes which field an index selects: 0 is Bv9JHJlWTR, 1 is audioStreamEffects1, and so on up
            // to 7, which is audioStreamEffects7. The -1 branch walks the same fields in that same order.
            // Any exception ends the whole call silently. With -1, streams before the one that
            // threw keep the new settings, and streams after it keep their old ones.
            try
            {
                // -1 is the only value that applies the settings to all streams, and it is tested
                // before the switch so it never reaches the case labels.
                if (streamIndex == -1)
                {
                    // The guard skips any stream whose list holds id or fewer filters. For
                    // example, with id 2 a stream holding two filters (ids 0 and 1) is left alone,
                    // while one holding three is updated. The check is only an upper bound, so a
                    // negative id passes it; whatever Filters_Get then does with that value, a
                    // throw lands in the empty catch.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        // The cast converts between the two enum types by underlying numeric
                        // value, not by member name, and adds no range check, so a size carries
                        // over only as its number.
                        this.Bv9JHJlWTR.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        // pitch, quality and separate are stored exactly as passed, and no
                        // clamping or validation happens in this method.
                        this.Bv9JHJlWTR.Filters_Get(id).PitchScale_Pitch = pitch;
                        this.Bv9JHJlWTR.Filters_Get(id).PitchScale_Quality = quality;
                        // Filters_Get(id) is called once for each property, so the four writes are
                        // separate calls. If one of them throws, the properties of this filter
                        // that were already written stay changed and the later ones keep their old
                        // values.
                        this.Bv9JHJlWTR.Filters_Get(id).PitchScale_Separate = separate;
                    }

                    // Each block checks its own list length, so streams with lists of different
                    // lengths are handled independently. With id 1, streams holding two or more
                    // filters are updated and the rest are skipped without error.
                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        this.audioStreamEffects1.Filters_Get(id).PitchScale_Pitch = pitch;
                        this.audioStreamEffects1.Filters_Get(id).PitchScale_Quality = quality;
                        this.audioStreamEffects1.Filters_Get(id).PitchScale_Separate = separate;
                    }

                    // Same four writes on the third field. Every block repeats the full guard
                    // rather than reusing a count from an earlier stream.
                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        this.audioStreamEffects2.Filters_Get(id).PitchScale_Pitch = pitch;
                        this.audioStreamEffects2.Filters_Get(id).PitchScale_Quality = quality;
                        this.audioStreamEffects2.Filters_Get(id).PitchScale_Separate = separate;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        this.audioStreamEffects3.Filters_Get(id).PitchScale_Pitch = pitch;
                        this.audioStreamEffects3.Filters_Get(id).PitchScale_Quality = quality;
                        this.audioStreamEffects3.Filters_Get(id).PitchScale_Separate = separate;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        this.audioStreamEffects4.Filters_Get(id).PitchScale_Pitch = pitch;
                        this.audioStreamEffects4.Filters_Get(id).PitchScale_Quality = quality;
                        this.audioStreamEffects4.Filters_Get(id).PitchScale_Separate = separate;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        this.audioStreamEffects5.Filters_Get(id).PitchScale_Pitch = pitch;
                        this.audioStreamEffects5.Filters_Get(id).PitchScale_Quality = quality;
                        this.audioStreamEffects5.Filters_Get(id).PitchScale_Separate = separate;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        this.audioStreamEffects6.Filters_Get(id).PitchScale_Pitch = pitch;
                        this.audioStreamEffects6.Filters_Get(id).PitchScale_Quality = quality;
                        this.audioStreamEffects6.Filters_Get(id).PitchScale_Separate = separate;
                    }

                    // Last of the eight broadcast targets. There is no stream beyond index 7 in
                    // this method.
                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                        this.audioStreamEffects7.Filters_Get(id).PitchScale_Pitch = pitch;
                        this.audioStreamEffects7.Filters_Get(id).PitchScale_Quality = quality;
                        this.audioStreamEffects7.Filters_Get(id).PitchScale_Separate = separate;
                    }
                }
                else
                {
                    // Any index other than -1 and 0 through 7, such as 8 or -2, matches no case,
                    // and there is no default branch. The call then returns without changing any
                    // filter and without raising an error.
                    switch (streamIndex)
                    {
                        case 0:
                            // The single-stream path uses the same id guard as the broadcast path.
                            // An id that is too large for the chosen stream is a silent no-op
                            // here, even if other streams could hold it.
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                this.Bv9JHJlWTR.Filters_Get(id).PitchScale_Pitch = pitch;
                                this.Bv9JHJlWTR.Filters_Get(id).PitchScale_Quality = quality;
                                this.Bv9JHJlWTR.Filters_Get(id).PitchScale_Separate = separate;
                            }

                            break;

                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                this.audioStreamEffects1.Filters_Get(id).PitchScale_Pitch = pitch;
                                this.audioStreamEffects1.Filters_Get(id).PitchScale_Quality = quality;
                                this.audioStreamEffects1.Filters_Get(id).PitchScale_Separate = separate;
                            }

                            break;

                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                this.audioStreamEffects2.Filters_Get(id).PitchScale_Pitch = pitch;
                                this.audioStreamEffects2.Filters_Get(id).PitchScale_Quality = quality;
                                this.audioStreamEffects2.Filters_Get(id).PitchScale_Separate = separate;
                            }

                            break;

                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                this.audioStreamEffects3.Filters_Get(id).PitchScale_Pitch = pitch;
                                this.audioStreamEffects3.Filters_Get(id).PitchScale_Quality = quality;
                                this.audioStreamEffects3.Filters_Get(id).PitchScale_Separate = separate;
                            }

                            break;

                        // Cases 1 through 7 differ only in which field they use. Any change to the
                        // set of properties written must be made in all eight cases and in all
                        // eight broadcast blocks to keep the two paths in step.
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                this.audioStreamEffects4.Filters_Get(id).PitchScale_Pitch = pitch;
                                this.audioStreamEffects4.Filters_Get(id).PitchScale_Quality = quality;
                                this.audioStreamEffects4.Filters_Get(id).PitchScale_Separate = separate;
                            }

                            break;

                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                this.audioStreamEffects5.Filters_Get(id).PitchScale_Pitch = pitch;
                                this.audioStreamEffects5.Filters_Get(id).PitchScale_Quality = quality;
                                this.audioStreamEffects5.Filters_Get(id).PitchScale_Separate = separate;
                            }

                            break;

                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                this.audioStreamEffects6.Filters_Get(id).PitchScale_Pitch = pitch;
                                this.audioStreamEffects6.Filters_Get(id).PitchScale_Quality = quality;
                                this.audioStreamEffects6.Filters_Get(id).PitchScale_Separate = separate;
                            }

                            break;

                        // 7 is the highest stream index accepted.
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).PitchScale_FFTSize = (DCFFTSize)fftSize;
                                this.audioStreamEffects7.Filters_Get(id).PitchScale_Pitch = pitch;
                                this.audioStreamEffects7.Filters_Get(id).PitchScale_Quality = quality;
                                this.audioStreamEffects7.Filters_Get(id).PitchScale_Separate = separate;
                            }

                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adjust audio pitch shift.
        /// </summary>
        /// <param name="streamIndex">
        /// Stream index (0 - 7). -1 - apply to all streams.
        /// </param>
        /// <param name="id">Filter id.</param>
        /// <param name="pitch">
        /// Pitch percent adjustment.
        /// </param>
        public void Audio_Effects_PitchShift(int streamIndex, int id, int pitch)
        {
            // Uses the same stream-to-field mapping, -1 broadcast and empty catch as
            // Audio_Effects_PitchScale, but writes only a single property per filter. A failure
            // therefore cannot leave one filter half-updated, although with -1 earlier streams
            // keep the new value.
            try
            {
                if (streamIndex == -1)
                {
                    // pitch is written unchanged, and nothing here checks it against a percent
                    // range. The pitch-scale properties of the same filter are not touched, so
                    // both groups of settings can be set on one filter independently.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        this.Bv9JHJlWTR.Filters_Get(id).PitchShift_Pitch = pitch;
                    }

                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).PitchShift_Pitch = pitch;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).PitchShift_Pitch = pitch;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).PitchShift_Pitch = pitch;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).PitchShift_Pitch = pitch;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).PitchShift_Pitch = pitch;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).PitchShift_Pitch = pitch;
                    }

                    // Streams whose lists are shorter than id + 1 are skipped. After a -1 call,
                    // only streams that hold a filter at id carry the new pitch.
                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).PitchShift_Pitch = pitch;
                    }
                }
                else
                {
                    // Unknown indexes match no case and there is no default, so every filter is
                    // left untouched and no error is reported.
                    switch (streamIndex)
                    {
                        case 0:
                            // With index 0, only the Bv9JHJlWTR list is consulted. Other streams
                            // keep their own PitchShift_Pitch even when they hold a filter at the
                            // same id.
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).PitchShift_Pitch = pitch;
                            }

                            break;

                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).PitchShift_Pitch = pitch;
                            }

                            break;

                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).PitchShift_Pitch = pitch;
                            }

                            break;

                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).PitchShift_Pitch = pitch;
                            }

                            break;

                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).PitchShift_Pitch = pitch;
                            }

                            break;

                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).PitchShift_Pitch = pitch;
                            }

                            break;

                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).PitchShift_Pitch = pitch;
                            }

                            break;

                        // The last accepted index. The cases above cover 0 through 6 with the same
                        // guard-then-write pattern.
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).PitchShift_Pitch = pitch;
                            }

                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Set current channel for audio effects supporting stereo.
        /// </summary>
        /// <param name="streamIndex">
        /// Stream index (0 - 7). -1 - apply to all streams.
        /// </param>
        /// <param name="id">
        /// Filter id.
        /// </param>
        /// <param name="channel">
        /// Channel (0 - Left, 1 - Right).
        /// </param>
        public void Audio_Effects_SetCurrentChannel(int streamIndex, int id, byte channel)
        {
            // Routes the call the same way as the two pitch methods and swallows exceptions the
            // same way. The only value written is the Channel property of the selected filter or
            // filters.
            try
            {
                if (streamIndex == -1)
                {
                    // Any byte is stored. The 0 and 1 meanings in the doc comment are not enforced
                    // here, so values such as 2 or 255 reach the filter as they are.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        this.Bv9JHJlWTR.Filters_Get(id).Channel = channel;
                    }

                    // Channel is kept per filter and per stream. After single-stream calls, two
                    // streams can hold different channels for the same id, and a -1 call
                    // overwrites all of them with one value.
                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).Channel = channel;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).Channel = channel;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).Channel = channel;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).Channel = channel;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).Channel = channel;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).Channel = channel;
                    }

                    // As in the other blocks, a stream with no filter at id is skipped. The -1
                    // call can therefore change fewer than eight filters without any sign to the
                    // caller.
                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).Channel = channel;
                    }
                }
                else
                {
                    // Indexes outside -1 and 0 through 7 match no case and have no default, so the
                    // call does nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            // Only the stream-0 list is read on this path. Filters at the same id
                            // in other streams keep their current channel.
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).Channel = channel;
                            }

                            break;

                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).Channel = channel;
                            }

                            break;

                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).Channel = channel;
                            }

                            break;

                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).Channel = channel;
                            }

                            break;

                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).Channel = channel;
                            }

                            break;

                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).Channel = channel;
                            }

                            break;

                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).Channel = channel;
                            }

                            break;

                        // Index 7 is the last stream. Calling this method for 0 through 7 in turn
                        // sets the same filters as one -1 call, except that each separate call has
                        // its own catch, so one failing stream does not stop the others.
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).Channel = channel;
                            }

                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
