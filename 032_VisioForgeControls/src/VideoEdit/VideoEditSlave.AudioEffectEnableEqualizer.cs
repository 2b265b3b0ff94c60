/*
 * Turns audio effect filters on or off, and sets or reads their equalizer settings, on up to eight
 * per-stream effect objects of VideoEditSlave: Bv9JHJlWTR for stream 0 and audioStreamEffects1 to
 * audioStreamEffects7 for streams 1 to 7. Each method takes a stream index and a filter position
 * id. A stream index of -1 applies the call to every stream in order 0 to 7, and 0 to 7 pick a
 * single stream. Before Filters_Get is used, id is checked against that stream's Filters_Count. Of
 * the three methods, only Audio_Effects_Enable consults the audioStreamsFound flag. Every
 * exception is caught and dropped, so callers never see a failure and get no signal that nothing
 * changed.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Windows.Forms;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Enable audio filter
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Filter ID</param>
        /// <param name="enable">Enable / disable</param>
        public void Audio_Effects_Enable(int streamIndex, int id, bool enable)
        {
            // The empty catch below swallows every exception. A call that fails partway keeps the
            // changes made to the streams handled before the failure and leaves the later streams
            // untouched, and the caller is not told either way.
            try
            {
                // A stream index of -1 means all streams. Each stream is tested and set on its
                // own, so a stream whose filter list is shorter than id + 1 is skipped while the
                // others still change. For example, with id 2, three filters on stream 0 and two
                // on stream 1, the third filter on stream 0 is set and stream 1 is left alone.
                if (streamIndex == -1)
                {
                    // The guard checks only the upper bound: id must be below Filters_Count. The
                    // id is handed to Filters_Get unchanged, with no lower bound test in this
                    // method.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        this.Bv9JHJlWTR.Filters_Get(id).Enabled = enable;
                    }

                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).Enabled = enable;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).Enabled = enable;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).Enabled = enable;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).Enabled = enable;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).Enabled = enable;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).Enabled = enable;
                    }

                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        // audioStreamEffects7 is handled last, so if any earlier stream throws,
                        // this stream is never reached and keeps its previous enabled state.
                        this.audioStreamEffects7.Filters_Get(id).Enabled = enable;
                    }
                }
                else if (this.audioStreamsFound)
                {
                    // Setting a single stream only happens while audioStreamsFound is true. Otherwise any
                    // index other than -1 does nothing.
                    switch (streamIndex)
                    {
                        // Cases are listed out of numeric order, but each index maps to the same
                        // field as its position in the all-streams branch above. The mapping is 0
                        // to Bv9JHJlWTR, 1 to audioStreamEffects1, 2 to audioStreamEffects2, 3 to audioStreamEffects3, 4 to
                        // audioStreamEffects4, 5 to audioStreamEffects5, 6 to audioStreamEffects6 and 7 to audioStreamEffects7. Keep
                        // the two branches in step when adding a stream.
                        case 0:
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).Enabled = enable;
                            }
                            // Each case ends with break, so exactly one stream is touched per
                            // call. A streamIndex with no matching case, such as 8 or -2, changes
                            // nothing.
                            break;
                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).Enabled = enable;
                            }
                            break;
                        // Case order does not change behaviour, because a switch on an int jumps
                        // straight to the matching label. Reordering the cases is harmless as long
                        // as each one keeps its break.
                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).Enabled = enable;
                            }
                            break;
                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).Enabled = enable;
                            }
                            break;
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).Enabled = enable;
                            }
                            break;
                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).Enabled = enable;
                            }
                            break;
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).Enabled = enable;
                            }
                            break;
                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).Enabled = enable;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Enable equalizer effect
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Filter ID</param>
        /// <param name="fftSize">FFT size</param>
        /// <param name="separate">Separate channels mode (true - stereo to two mono)</param>
        public void Audio_Effects_Equalizer(int streamIndex, int id, VFFFTSize fftSize, bool separate)
        {
            // As in Audio_Effects_Enable, any exception is dropped. With -1, the streams processed
            // before the throw keep the new FFT size and separate mode.
            try
            {
                // A stream index of -1 writes the same FFT size and separate flag to filter id on
                // every stream whose Filters_Count exceeds id, in order 0 to 7.
                if (streamIndex == -1)
                {
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        // The public VFFFTSize value is cast to the effect library's DCFFTSize by
                        // its underlying number, not by name. The two enums must therefore keep
                        // matching numeric values for every size, and a value with no DCFFTSize
                        // member still passes through as that number.
                        this.Bv9JHJlWTR.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        // Filters_Get is called again for the second property rather than reusing
                        // a local, so each write goes to whatever Filters_Get returns for id at
                        // that moment. Both writes sit inside one bound check, so a stream gets
                        // both settings or neither, unless the second write itself throws.
                        this.Bv9JHJlWTR.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        this.audioStreamEffects1.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        this.audioStreamEffects2.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        this.audioStreamEffects3.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        this.audioStreamEffects4.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        this.audioStreamEffects5.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        this.audioStreamEffects6.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        this.audioStreamEffects7.Filters_Get(id).Equalizer_Separate = separate;
                    }
                }
                else
                {
                    // Unlike Audio_Effects_Enable, this per-stream branch is not gated on
                    // audioStreamsFound. Indexes outside 0 to 7 fall through the switch and change
                    // nothing.
                    switch (streamIndex)
                    {
                        // Stream indexes map to fields the same way as in Audio_Effects_Enable.
                        // Only the case order differs, and that has no effect on which stream is
                        // written.
                        case 0:
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                this.Bv9JHJlWTR.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                this.Bv9JHJlWTR.Filters_Get(id).Equalizer_Separate = separate;
                            }
                            break;
                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                this.audioStreamEffects1.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                this.audioStreamEffects1.Filters_Get(id).Equalizer_Separate = separate;
                            }
                            break;
                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                this.audioStreamEffects3.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                this.audioStreamEffects3.Filters_Get(id).Equalizer_Separate = separate;
                            }
                            break;
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                this.audioStreamEffects4.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                this.audioStreamEffects4.Filters_Get(id).Equalizer_Separate = separate;
                            }
                            break;
                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                this.audioStreamEffects5.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                this.audioStreamEffects5.Filters_Get(id).Equalizer_Separate = separate;
                            }

                            break;
                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                this.audioStreamEffects6.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                this.audioStreamEffects6.Filters_Get(id).Equalizer_Separate = separate;
                            }
                            break;
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                this.audioStreamEffects7.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                this.audioStreamEffects7.Filters_Get(id).Equalizer_Separate = separate;
                            }
                            break;
                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                this.audioStreamEffects2.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                                this.audioStreamEffects2.Filters_Get(id).Equalizer_Separate = separate;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get equalizer band value
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Filter ID</param>
        /// <param name="index">Band index</param>
        public int Audio_Effects_Equalizer_Band_Get(int streamIndex, int id, int index)
        {
            // The method returns this 0 when streamIndex is neither -1 nor 0 to 7. It also returns
            // 0 when id is not below the Filters_Count of any selected stream, or when the first
            // read throws.
            int result = 0;
            try
            {
                // With -1, every stream is read in order 0 to 7 and each successful read
                // overwrites result. The returned value therefore comes from the highest-numbered
                // stream whose Filters_Count exceeds id. For example, with id 1, if streams 0, 2
                // and 5 each hold two or more filters and the rest hold fewer, result ends as the
                // band value from audioStreamEffects5.
                if (streamIndex == -1)
                {
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        // index is passed to GetEqualizer_Band with no range check in this method.
                        result = this.Bv9JHJlWTR.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        result = this.audioStreamEffects1.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        result = this.audioStreamEffects2.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        result = this.audioStreamEffects3.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        result = this.audioStreamEffects4.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        result = this.audioStreamEffects5.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        result = this.audioStreamEffects6.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        // A throw from any read skips the remaining streams and goes to the
                        // return. The caller then gets the value from the last stream read before
                        // the failure, or 0 if no read succeeded.
                        result = this.audioStreamEffects7.Filters_Get(id).GetEqualizer_Band(index);
                    }
                }
                else
                {
                    // This per-stream read is not gated on audioStreamsFound, which matches
                    // Audio_Effects_Equalizer rather than Audio_Effects_Enable.
                    switch (streamIndex)
                    {
                        // Exactly one stream is read here, so the other streams never affect the
                        // result, unlike the -1 branch.
                        case 0:
                            if (id < this.Bv9JHJlWTR.Filters_Count())
                            {
                                result = this.Bv9JHJlWTR.Filters_Get(id).GetEqualizer_Band(index);
                            }
                            break;
                        case 1:
                            if (id < this.audioStreamEffects1.Filters_Count())
                            {
                                result = this.audioStreamEffects1.Filters_Get(id).GetEqualizer_Band(index);
                            }
                            break;
                        case 3:
                            if (id < this.audioStreamEffects3.Filters_Count())
                            {
                                result = this.audioStreamEffects3.Filters_Get(id).GetEqualizer_Band(index);
                            }
                            break;
                        case 4:
                            if (id < this.audioStreamEffects4.Filters_Count())
                            {
                                result = this.audioStreamEffects4.Filters_Get(id).GetEqualizer_Band(index);
                            }
                            break;
                        case 5:
                            if (id < this.audioStreamEffects5.Filters_Count())
                            {
                                result = this.audioStreamEffects5.Filters_Get(id).GetEqualizer_Band(index);
                            }
                            break;
                        case 6:
                            if (id < this.audioStreamEffects6.Filters_Count())
                            {
                                result = this.audioStreamEffects6.Filters_Get(id).GetEqualizer_Band(index);
                            }
                            break;
                        case 7:
                            if (id < this.audioStreamEffects7.Filters_Count())
                            {
                                result = this.audioStreamEffects7.Filters_Get(id).GetEqualizer_Band(index);
                            }
                            break;
                        case 2:
                            if (id < this.audioStreamEffects2.Filters_Count())
                            {
                                result = this.audioStreamEffects2.Filters_Get(id).GetEqualizer_Band(index);
                            }
                            break;
                    }
                }
            }
            catch
            {
            }

            // The result is either the raw band value from GetEqualizer_Band or the default 0.
            // Because a real band can also be 0, a returned 0 does not by itself show that a
            // filter was read.
            return result;
        }

        #endregion
    }
}
