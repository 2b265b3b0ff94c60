using System;
using System.Runtime.CompilerServices;

using VisioForge.Types;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// The MediaPlayerSlave is a full featured media player control. 
    /// The MediaPlayerSlave slave was build to work with VisioForge.Controls.UI.WinForms MediaPlayer control as additional outputs. 
    /// It can output up to four mono audio streams (sharing connectors from main player), one mono, stereo or 5.1 audio streams, 
    /// and when VMR rendering is used, you can mix the output video.    
    /// 
    /// In general use, we suggest to use the MediaPlayer (VisioForge.Controls.UI.WinForms) object for home media player applications 
    /// (like playing DVD movies, media files). 
    /// The MediaPlayerSlave object is more targeted to conferencing systems (connecting/sharing video with main object).
    /// </summary>
    /// <remarks>
    /// Supported file formats: AVI, MPEG, ASF, WMV, MOV, MP4, MP3, WMA, AAC, OGG, M3U playlists and very wide range of others.
    /// Supported audio formats: PCM WAV, ASF (WMA), Dolby Digital (AC3), DTS, MPEG 1/2 Layer I-III (MP3), MPEG 2/4 AAC LC, 
    /// MPEG 4 HE-AAC/eAAC/eAAC+, Vorbis, Speex, Free Lossless Audio Codec (FLAC).
    /// Supported video codecs: MPEG-1, MPEG-2/DVD, MPEG-4 (XviD, DivX and etc), H264/MPEG-4 AVC/DivX HD, WMV7/8/9, Dirac.
    /// To play DVD disks, you need to buy our DirectShow DVD Source Filter.
    /// </remarks>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Sets 'Flanger' audio effect properties.
        /// </summary>
        /// <param name="streamIndex">Audio stream index (from media player). -1 to set filter on main and all other render streams. 
        /// Use -1 if you using <see cref=" VisioForge.Controls.MediaPlayer.MediaPlayerCore.TotalMaxAudioStreams"/>.</param>
        /// <param name="id">Effect ID (0..4).</param>
        /// <param name="delay">Delay.</param>
        /// <param name="frequency">Frequency.</param>
        /// <param name="phaseInvert">Phase invert.</param>
        /// <param name="separate">Specify if single filter allocated for every channel. True for different effects per channel (stereo or 5.1). False for same effect for all channels.</param>
        public void Audio_Effects_Flanger(int streamIndex, int id, float delay, float frequency, bool phaseInvert, bool separate)
        {
			
            // Any exception thrown while a filter is looked up or written is swallowed here, so
            // the caller gets no sign that a value was not applied. If it happens partway, the
            // properties and outputs already written keep their new values.
            try
            {
                // Every call, including the -1 broadcast, must pass this bound first. A
                // streamIndex at or above _audioStreamCount changes nothing.
                if (streamIndex < _audioStreamCount)
                {
                    // Indices 0 to 3 each select one output, and a larger index matches no case
                    // and is ignored. Negative values other than -1 fall through both branches and
                    // also change nothing.
                    if (streamIndex >= 0)
                    {
                        switch (streamIndex)
                        {
                            case 0:
                                // Only the upper bound of id is compared. An id at or past this
                                // output's filter count skips the output without raising an error.
                                if (id < _audioEffects0.Filters_Count())
                                {
                                    // Filters_Get is called again for each property, and the four
                                    // writes run in this order. If a later write throws, the
                                    // earlier ones on this filter are already applied.
                                    _audioEffects0.Filters_Get(id).Flanger_Delay = delay;
                                    _audioEffects0.Filters_Get(id).Flanger_Frequency = frequency;
                                    _audioEffects0.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                                    _audioEffects0.Filters_Get(id).Flanger_Separate = separate;
                                }

                                break;
                            case 1:
                                if (id < _audioEffects1.Filters_Count())
                                {
                                    _audioEffects1.Filters_Get(id).Flanger_Delay = delay;
                                    _audioEffects1.Filters_Get(id).Flanger_Frequency = frequency;
                                    _audioEffects1.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                                    _audioEffects1.Filters_Get(id).Flanger_Separate = separate;
                                }

                                break;
                            case 2:
                                if (id < this._audioEffects2.Filters_Count())
                                {
                                    _audioEffects2.Filters_Get(id).Flanger_Delay = delay;
                                    _audioEffects2.Filters_Get(id).Flanger_Frequency = frequency;
                                    _audioEffects2.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                                    _audioEffects2.Filters_Get(id).Flanger_Separate = separate;
                                }

                                break;
                            case 3:
                                if (id < this._audioEffects3.Filters_Count())
                                {
                                    _audioEffects3.Filters_Get(id).Flanger_Delay = delay;
                                    _audioEffects3.Filters_Get(id).Flanger_Frequency = frequency;
                                    _audioEffects3.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                                    _audioEffects3.Filters_Get(id).Flanger_Separate = separate;
                                }

                                break;
                        }
                    }
                    else if (streamIndex == -1)
                    {
                        // With -1, the same values go to the outputs of cases 0 to 3, in that
                        // order. Each output is checked against its own filter count, so one with
                        // fewer filters is skipped while the rest still change. An exception on
                        // one output leaves the outputs after it unchanged.
                        if (id < _audioEffects0.Filters_Count())
                        {
                            // Delay and frequency are passed through exactly as given. No range
                            // check is made on them in this method.
                            _audioEffects0.Filters_Get(id).Flanger_Delay = delay;
                            _audioEffects0.Filters_Get(id).Flanger_Frequency = frequency;
                            _audioEffects0.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                            _audioEffects0.Filters_Get(id).Flanger_Separate = separate;
                        }

                        if (id < _audioEffects1.Filters_Count())
                        {
                            _audioEffects1.Filters_Get(id).Flanger_Delay = delay;
                            _audioEffects1.Filters_Get(id).Flanger_Frequency = frequency;
                            _audioEffects1.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                            _audioEffects1.Filters_Get(id).Flanger_Separate = separate;
                        }

                        if (id < this._audioEffects2.Filters_Count())
                        {
                            _audioEffects2.Filters_Get(id).Flanger_Delay = delay;
                            _audioEffects2.Filters_Get(id).Flanger_Frequency = frequency;
                            _audioEffects2.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                            _audioEffects2.Filters_Get(id).Flanger_Separate = separate;
                        }

                        if (id < this._audioEffects3.Filters_Count())
                        {
                            _audioEffects3.Filters_Get(id).Flanger_Delay = delay;
                            _audioEffects3.Filters_Get(id).Flanger_Frequency = frequency;
                            _audioEffects3.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                            _audioEffects3.Filters_Get(id).Flanger_Separate = separate;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets 'HighPass' audio effect properties.
        /// </summary>
        /// <param name="streamIndex">Audio stream index (from media player). -1 to set filter on main and all other render streams. 
        /// Use -1 if you using <see cref=" VisioForge.Controls.MediaPlayer.MediaPlayerCore.TotalMaxAudioStreams"/>.</param>
        /// <param name="id">Effect ID (0..4).</param>
        /// <param name="cutOff">Cutt off.</param>
        /// <param name="separate">Specify if single filter allocated for every channel. True for different effects per channel (stereo or 5.1). False for same effect for all channels.</param>
        public void Audio_Effects_HighPass(int streamIndex, int id, int cutOff, bool separate)
        {
            // Any exception is swallowed, as in the flanger setter, so the caller is never told
            // that a value was not applied. Here the -1 broadcast is tested before the switch, but
            // each index ends up with the same outcome as in the flanger setter.
            try
            {
                // A streamIndex at or above _audioStreamCount, including -1 when it fails this bound,
                // leaves every output untouched.
                if (streamIndex < _audioStreamCount)
                {
                    // The outputs are updated in the order of cases 0 to 3, and each one is gated
                    // by its own filter count. An exception on one output stops the ones after it
                    // from being updated.
                    if (streamIndex == -1)
                    {
                        if (id < _audioEffects0.Filters_Count())
                        {
                            // cutOff is written as given, with no range check, and separate is
                            // written after it. A failure on the second write leaves the new
                            // cutoff in place.
                            _audioEffects0.Filters_Get(id).HighPass_CutOff = cutOff;
                            _audioEffects0.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < _audioEffects1.Filters_Count())
                        {
                            _audioEffects1.Filters_Get(id).HighPass_CutOff = cutOff;
                            _audioEffects1.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this._audioEffects2.Filters_Count())
                        {
                            _audioEffects2.Filters_Get(id).HighPass_CutOff = cutOff;
                            _audioEffects2.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this._audioEffects3.Filters_Count())
                        {
                            _audioEffects3.Filters_Get(id).HighPass_CutOff = cutOff;
                            _audioEffects3.Filters_Get(id).HighPass_Separate = separate;
                        }
                    }
                    else
                    {
                        // Only 0 to 3 match a case. Any other value, including negatives below -1,
                        // changes nothing.
                        switch (streamIndex)
                        {
                            case 0:
                                // An id at or past this output's filter count is skipped silently.
                                if (id < _audioEffects0.Filters_Count())
                                {
                                    _audioEffects0.Filters_Get(id).HighPass_CutOff = cutOff;
                                    _audioEffects0.Filters_Get(id).HighPass_Separate = separate;
                                }

                                break;
                            case 1:
                                if (id < _audioEffects1.Filters_Count())
                                {
                                    _audioEffects1.Filters_Get(id).HighPass_CutOff = cutOff;
                                    _audioEffects1.Filters_Get(id).HighPass_Separate = separate;
                                }

                                break;
                            case 2:
                                if (id < this._audioEffects2.Filters_Count())
                                {
                                    _audioEffects2.Filters_Get(id).HighPass_CutOff = cutOff;
                                    _audioEffects2.Filters_Get(id).HighPass_Separate = separate;
                                }

                                break;
                            case 3:
                                if (id < this._audioEffects3.Filters_Count())
                                {
                                    _audioEffects3.Filters_Get(id).HighPass_CutOff = cutOff;
                                    _audioEffects3.Filters_Get(id).HighPass_Separate = separate;
                                }

                                break;
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets 'LowPass' audio effect properties.
        /// </summary>
        /// <param name="streamIndex">Audio stream index (from media player). -1 to set filter on main and all other render streams. 
        /// Use -1 if you using <see cref=" VisioForge.Controls.MediaPlayer.MediaPlayerCore.TotalMaxAudioStreams"/>.</param>
        /// <param name="id">Effect ID (0..4).</param>
        /// <param name="cutOff">Cutt off.</param>
        /// <param name="separate">Specify if single filter allocated for every channel. True for different effects per channel (stereo or 5.1). False for same effect for all channels.</param>
        public void Audio_Effects_LowPass(int streamIndex, int id, int cutOff, bool separate)
        {
            // This follows the same pattern as the high-pass setter, and any exception is
            // swallowed with no signal to the caller.
            try
            {

                // A streamIndex at or above _audioStreamCount changes nothing, and that includes the -1
                // broadcast.
                if (streamIndex < _audioStreamCount)
                {
                    // The outputs are written in the order of cases 0 to 3, each checked against
                    // its own filter count. An exception stops the remaining outputs from being
                    // updated.
                    if (streamIndex == -1)
                    {
                        if (id < _audioEffects0.Filters_Count())
                        {
                            // cutOff is not range-checked in this method, and it is written before
                            // separate.
                            _audioEffects0.Filters_Get(id).LowPass_CutOff = cutOff;
                            _audioEffects0.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < _audioEffects1.Filters_Count())
                        {
                            _audioEffects1.Filters_Get(id).LowPass_CutOff = cutOff;
                            _audioEffects1.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this._audioEffects2.Filters_Count())
                        {
                            _audioEffects2.Filters_Get(id).LowPass_CutOff = cutOff;
                            _audioEffects2.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this._audioEffects3.Filters_Count())
                        {
                            _audioEffects3.Filters_Get(id).LowPass_CutOff = cutOff;
                            _audioEffects3.Filters_Get(id).LowPass_Separate = separate;
                        }
                    }
                    else
                    {
                        // Indices outside 0 to 3, including negatives below -1, match no case and
                        // are ignored.
                        switch (streamIndex)
                        {
                            case 0:
                                if (id < _audioEffects0.Filters_Count())
                                {
                                    _audioEffects0.Filters_Get(id).LowPass_CutOff = cutOff;
                                    _audioEffects0.Filters_Get(id).LowPass_Separate = separate;
                                }

                                break;
                            case 1:
                                if (id < _audioEffects1.Filters_Count())
                                {
                                    _audioEffects1.Filters_Get(id).LowPass_CutOff = cutOff;
                                    _audioEffects1.Filters_Get(id).LowPass_Separate = separate;
                                }

                                break;
                            case 2:
                                if (id < this._audioEffects2.Filters_Count())
                                {
                                    _audioEffects2.Filters_Get(id).LowPass_CutOff = cutOff;
                                    _audioEffects2.Filters_Get(id).LowPass_Separate = separate;
                                }

                                break;
                            case 3:
                                if (id < this._audioEffects3.Filters_Count())
                                {
                                    _audioEffects3.Filters_Get(id).LowPass_CutOff = cutOff;
                                    _audioEffects3.Filters_Get(id).LowPass_Separate = separate;
                                }

                                break;
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets 'Notch' audio effect properties.
        /// </summary>
        /// <param name="streamIndex">Audio stream index (from media player). -1 to set filter on main and all other render streams. 
        /// Use -1 if you using <see cref=" VisioForge.Controls.MediaPlayer.MediaPlayerCore.TotalMaxAudioStreams"/>.</param>
        /// <param name="id">Effect ID (0..4).</param>
        /// <param name="cutOff">Cutt off.</param>
        /// <param name="separate">Specify if single filter allocated for every channel. True for different effects per channel (stereo or 5.1). False for same effect for all channels.</param>
        public void Audio_Effects_Notch(int streamIndex, int id, int cutOff, bool separate)
        {
            // This follows the same pattern as the high-pass setter, and any exception is
            // swallowed with no signal to the caller.
            try
            {
                // A streamIndex at or above _audioStreamCount changes nothing, and that includes the -1
                // broadcast.
                if (streamIndex < _audioStreamCount)
                {
                    // The outputs are written in the order of cases 0 to 3, each checked against
                    // its own filter count. An exception stops the remaining outputs from being
                    // updated.
                    if (streamIndex == -1)
                    {
                        if (id < _audioEffects0.Filters_Count())
                        {
                            // The notch takes the same cutOff parameter as the pass filters and
                            // writes it unchecked, before separate.
                            _audioEffects0.Filters_Get(id).Notch_CutOff = cutOff;
                            _audioEffects0.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < _audioEffects1.Filters_Count())
                        {
                            _audioEffects1.Filters_Get(id).Notch_CutOff = cutOff;
                            _audioEffects1.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this._audioEffects2.Filters_Count())
                        {
                            _audioEffects2.Filters_Get(id).Notch_CutOff = cutOff;
                            _audioEffects2.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this._audioEffects3.Filters_Count())
                        {
                            _audioEffects3.Filters_Get(id).Notch_CutOff = cutOff;
                            _audioEffects3.Filters_Get(id).Notch_Separate = separate;
                        }
                    }
                    else
                    {
                        // Indices outside 0 to 3, including negatives below -1, match no case and
                        // are ignored.
                        switch (streamIndex)
                        {
                            case 0:
                                if (id < _audioEffects0.Filters_Count())
                                {
                                    _audioEffects0.Filters_Get(id).Notch_CutOff = cutOff;
                                    _audioEffects0.Filters_Get(id).Notch_Separate = separate;
                                }

                                break;
                            case 1:
                                if (id < _audioEffects1.Filters_Count())
                                {
                                    _audioEffects1.Filters_Get(id).Notch_CutOff = cutOff;
                                    _audioEffects1.Filters_Get(id).Notch_Separate = separate;
                                }

                                break;
                            case 2:
                                if (id < this._audioEffects2.Filters_Count())
                                {
                                    _audioEffects2.Filters_Get(id).Notch_CutOff = cutOff;
                                    _audioEffects2.Filters_Get(id).Notch_Separate = separate;
                                }

                                break;
                            case 3:
                                if (id < this._audioEffects3.Filters_Count())
                                {
                                    _audioEffects3.Filters_Get(id).Notch_CutOff = cutOff;
                                    _audioEffects3.Filters_Get(id).Notch_Separate = separate;
                                }

                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
