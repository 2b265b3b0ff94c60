namespace VisioForge.MediaPlayer.WinForms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    /// <summary>
    /// Windows Forms panel that hosts playback. Every method and property forwards to one engine
    /// object created for this panel, and the panel itself keeps no playback state.
    /// </summary>
    public class MediaPlayer : Panel
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every call on this control
        /// reaches the same engine for the whole life of the control.
        /// </summary>
        readonly MediaPlayerSlave player;

        public MediaPlayer()
        {
            // The engine is handed this panel so it can use it as its output surface. It is
            // created first, before any size or focus settings are applied.
            this.player = new MediaPlayerSlave(this);

            // A video surface should not take keyboard focus when the user tabs through the form.
            this.TabStop = false;

            // Gives a fresh control a visible default size. Only when both sides are under 5
            // pixels is it set to 40 by 40; a control that is, for example, 3 wide and 200 high
            // keeps its size.
            if ((this.Width < 5) && (this.Height < 5))
            {
                this.Width = 40;
                this.Height = 40;
            }
        }

        #region DVD

        #region Events
        /// <summary>
        /// These events are raised by the engine. They reach handlers attached here only after Play
        /// has wired them through.
        /// </summary>
        public event EventHandler<EventArgs> OnDVDChapterChanged;
        public event EventHandler<DVDDomainChangedEventArgs> OnDVDDomainChanged;
        public event EventHandler<DVDParentalLevelChangedEventArgs> OnDVDParentalLevelChanged;
        public event EventHandler<DVDEventArgs> OnDVDPlaybackError;
        public event EventHandler<EventArgs> OnDVDTitleChanged;
        public event EventHandler<FilterEventArgs> OnFilterAdded;
        public event EventHandler<ErrorsEventArgs> OnError;
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer;
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer;
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap;
        public event EventHandler<MotionDetectionEventArgs> OnMotion;
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter;
        public event EventHandler<EventArgs> OnStart;
        public event EventHandler<StopEventArgs> OnStop;
        public event EventHandler<AFMotionDetectionEventArgs> OnAForgeMotionDetection;
        #endregion

        /// <summary>
        /// Get current chapter index.
        /// </summary>
        /// <returns>Chapter index</returns>
        public int DVD_Chapter_GetCurrent()
        {
            // Returns the chapter index as the engine reports it; this wrapper applies no base or
            // range check.
            return this.player.DVD_Chapter_GetCurrent();
        }

        /// <summary>
        /// Move to the next chapter.
        /// </summary>
        /// <returns>Returns true if successful</returns>
        public bool DVD_Chapter_Next()
        {
            return this.player.DVD_Chapter_Next();
        }

        /// <summary>
        /// Move to the previous chapter.
        /// </summary>
        /// <returns>Returns true if successful</returns>
        public bool DVD_Chapter_Prev()
        {
            return this.player.DVD_Chapter_Prev();
        }

        /// <summary>
        /// Replay current chapter.
        /// </summary>
        public bool DVD_Chapter_Replay()
        {
            return this.player.DVD_Chapter_Replay();
        }

        /// <summary>
        /// Select DVD chapter by index.
        /// </summary>
        /// <param name="index">Chapter index</param>
        public void DVD_Chapter_Select(int index)
        {
            // The index goes to the engine unchecked. Any range rule is enforced there.
            this.player.DVD_Chapter_Select(index);
        }

        /// <summary>
        /// Resume DVD menu playback.
        /// </summary>
        /// <returns>Returns true if OK</returns>
        public bool DVD_Menu_ResumePlayback()
        {
            return this.player.DVD_Menu_ResumePlayback();
        }

        /// <summary>
        /// Show DVD menu.
        /// </summary>
        /// <param name="menuType">DVD menu type</param>
        /// <returns>Returns true if OK</returns>
        public bool DVD_Menu_Show(VFDVDMenu menuType)
        {
            return this.player.DVD_Menu_Show(menuType);
        }

        /// <summary>
        /// Select audio stream.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        public void DVD_Select_AudioStream(int streamIndex)
        {
            this.player.DVD_Select_AudioStream(streamIndex);
        }

        /// <summary>
        /// Select subpicture stream.
        /// </summary>
        /// <param name="streamIndex">Stream indetx</param>
        public void DVD_Select_SubpictureStream(int streamIndex)
        {
            this.player.DVD_Select_SubpictureStream(streamIndex);
        }

        /// <summary>
        /// Set display mode of the player.
        /// </summary>
        /// <param name="mode">Display mode</param>
        public void DVD_SetDisplayMode(VFDVDDisplayMode mode)
        {
            this.player.DVD_SetDisplayMode(mode);
        }

        /// <summary>
        /// Set playing speed.
        /// </summary>
        /// <param name="speed">Speed</param>
        /// <param name="backward">If true - backward playing</param>
        /// <returns>Returns true if successful</returns>
        public bool DVD_SetSpeed(double speed, bool backward)
        {
            // Speed and direction are separate arguments, so a reverse speed is given as a
            // positive speed with backward set to true.
            return this.player.DVD_SetSpeed(speed, backward);
        }

        /// <summary>
        /// Get index of current DVD title.
        /// </summary>
        /// <returns>Index of current DVD title</returns>
        public int DVD_Title_GetCurrent()
        {
            return this.player.DVD_Title_GetCurrent();
        }

        /// <summary>
        /// Get DVD title duration.
        /// </summary>
        /// <returns>Title duration (in frames)</returns>
        public int DVD_Title_GetDuration()
        {
            // Duration in frames. Use DVD_Title_GetDurationS for the same title in seconds.
            return this.player.DVD_Title_GetDuration();
        }

        /// <summary>
        /// Get DVD title duration.
        /// </summary>
        /// <returns>Title duration (in seconds)</returns>
        public int DVD_Title_GetDurationS()
        {
            // Duration in seconds, the unit that Position_Set_Time and
            // Helpful_SecondsToTimeFormatted take.
            return this.player.DVD_Title_GetDurationS();
        }

        /// <summary>
        /// Play DVD title by index.
        /// </summary>
        /// <param name="titleIndex">Title index</param>
        public void DVD_Title_Play(int titleIndex)
        {
            this.player.DVD_Title_Play(titleIndex);
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Add external audio stream.
        /// </summary>
        /// <param name="filename">File name</param>
        public void Audio_AdditionalStreams_Add(String filename)
        {
            // Extra audio files are kept as a list in the engine. Audio_AdditionalStreams_GetCount
            // and Audio_AdditionalStreams_Clear act on the same list.
            this.player.Audio_AdditionalStreams_Add(filename);
        }

        /// <summary>
        /// Clear list of external audio streams.
        /// </summary>
        public void Audio_AdditionalStreams_Clear()
        {
            this.player.Audio_AdditionalStreams_Clear();
        }

        /// <summary>
        /// Get count of additional external audio stream.
        /// </summary>
        /// <returns>Audio streams count</returns>
        public Int32 Audio_AdditionalStreams_GetCount()
        {
            return this.player.Audio_AdditionalStreams_GetCount();
        }

        /// <summary>
        /// Get audio balance for stream.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <returns>Audio balance level</returns>
        public Int32 Audio_Balance_Get(Int32 streamIndex)
        {
            return this.player.Audio_Balance_Get(streamIndex);
        }

        /// <summary>
        /// Set audio balance for stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="balance">Balance level</param>
        public void Audio_Balance_Set(Int32 streamIndex, Int32 balance)
        {
            this.player.Audio_Balance_Set(streamIndex, balance);
        }

        /// <summary>
        /// Add new audio effect to the stream.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="type">Effect type</param>
        /// <param name="enabled">True to enable effect (you can enable/disable later)</param>
        public void Audio_Effects_Add(Int32 streamIndex, VFAudioEffectType type, Boolean enabled)
        {
            // Adds an effect slot of the given type. The parameter methods below address an effect
            // by stream index plus effect id.
            this.player.Audio_Effects_Add(streamIndex, type, enabled);
        }

        /// <summary>
        /// Apply amplify audio effect for stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="volume">Volume level of the effect</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_Amplify(Int32 streamIndex, Int32 id, Int32 volume, Boolean separate)
        {
            // Like the other effect setters, this takes the stream index and effect id exactly as
            // given and does no lookup or validation here.
            this.player.Audio_Effects_Amplify(streamIndex, id, volume, separate);
        }

        /// <summary>
        /// Apply bandpass audio effect for stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="cutOffHigh">Cuttoff high frequency</param>
        /// <param name="cutOffLow">Cuttoff low frequency</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_BandPass(Int32 streamIndex, Int32 id, Single cutOffHigh, Single cutOffLow, Boolean separate)
        {
            this.player.Audio_Effects_BandPass(streamIndex,id, cutOffHigh,  cutOffLow,  separate);
        }

        /// <summary>
        /// Configure channel order for stream
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="order">Channel order to set</param>
        public void Audio_Effects_ChannelOrder(Int32 streamIndex, Int32 id, Int32 order)
        {
            this.player.Audio_Effects_ChannelOrder(streamIndex, id, order);
        }

        /// <summary>
        /// Clear all audio stream effects for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        public void Audio_Effects_Clear(Int32 streamIndex)
        {
            this.player.Audio_Effects_Clear(streamIndex);
        }

        /// <summary>
        /// Get applied effects count for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <returns>Count of applied effects</returns>
        public Int32 Audio_Effects_Count(Int32 streamIndex)
        {
            return this.player.Audio_Effects_Count(streamIndex);
        }

        /// <summary>
        /// Apply DirectSound Chorus effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        public void Audio_Effects_DS_Chorus(Int32 streamIndex, Int32 id, Single delay, Single depth, Single feedback, Single frequency, Int32 phase, Boolean waveformTriangle, Single wetDryMix)
        {
            this.player.Audio_Effects_DS_Chorus(streamIndex, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
        }

        /// <summary>
        /// Apply DirectSound Compressor effect
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="attack">Compression attack time (ms).</param>
        /// <param name="gain">Output gain of signal after compression (dB).</param>
        /// <param name="preDelay">Time between beginning of the attack and when gain reduction begins (s).</param>
        /// <param name="ratio">Compression ratio (dB/dB).</param>
        /// <param name="release">Compression release time (ms).</param>
        /// <param name="threshold">Level where compression begins (dB).</param>
        public void Audio_Effects_DS_Compressor(Int32 streamIndex, Int32 id, Single attack, Single gain, Single preDelay, Single ratio, Single release, Single threshold)
        {
            this.player.Audio_Effects_DS_Compressor(streamIndex, id, attack, gain, preDelay, ratio, release, threshold);
        }

        /// <summary>
        /// Apply DirectSound Distortion effect 
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect id</param>
        /// <param name="edge">Distortion edge shape (0-100). 0 = Increased clipping (more distortion), 100 = Increased peaking (less distortion)</param>
        /// <param name="gain">The amount by which to boost the input signal (-60 to 0).</param>
        /// <param name="postEQBandwidth">Width of frequency band that determines how much of the shaped signal to keep (100 - 8000).</param>
        /// <param name="postEQCenterFrequency">Center frequency of harmonic content of the distortion effect (100 - 8000).</param>
        /// <param name="preLowpassCutOff">Low-pass filter cutoff frequency (100 - 8000).</param>
        public void Audio_Effects_DS_Distortion(Int32 streamIndex, Int32 id, Single edge, Single gain, Single postEQBandwidth, Single postEQCenterFrequency, Single preLowpassCutOff)
        {
            this.player.Audio_Effects_DS_Distortion(streamIndex, id, edge, gain, postEQBandwidth, postEQCenterFrequency, preLowpassCutOff);
        }

        /// <summary>
        /// Apply DirectSound echo effect
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect id</param>
        /// <param name="feedback">Percentage of output fed back into input (0 - 100).</param>
        /// <param name="leftDelay">Delay for left channel (2 - 1000).</param>
        /// <param name="rightDelay">Delay for right channel (2 - 1000).</param>
        /// <param name="panDelay">Value that specifies whether to swap left and right delays with each successive echo (true or false).</param>
        /// <param name="panDelayUseMax">Value that specifies whether to use maximum of delay value, ignore other value</param>
        /// <param name="wetDryMix">Ratio of wet (processed) signal to dry (unprocessed) signal (0 - 100). Must be greater than 0 for a change in the output to occur.</param>
        public void Audio_Effects_DS_Echo(Int32 streamIndex, Int32 id, Single feedback, Single leftDelay, Single rightDelay, Single panDelay, Boolean panDelayUseMax,Single wetDryMix)
        {
            this.player.Audio_Effects_DS_Echo(streamIndex, id, feedback, leftDelay, rightDelay,panDelay, panDelayUseMax, wetDryMix);
        }

        /// <summary>
        /// Apply DirectSound flanger effect
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect id</param>
        /// <param name="delay">Percentage of wet signal in mix (0 - 4).</param>
        /// <param name="depth">Percentage by which the delay time is modulated by the low-frequency oscillator, in hundredths of a percentage point (0.0 through 100.0).</param>
        /// <param name="feedback">Percentage of output signal to feed back into the effect's input (–99 through 99).</param>
        /// <param name="frequency">Frequency of the flange effect's low-frequency oscillator in Hz (0 through 10).</param>
        /// <param name="phase">Relative delay of the left and right channels, in degrees (–180 through 180).</param>
        /// <param name="waveformTriangle">Waveform shape of the low-frequency oscillator that controls the flange delay: FALSE (0) is square, TRUE (1) is triangular</param>
        /// <param name="wetDryMix">Percentage of feedback signal in mix (0.0 through 99.9</param>
        public void Audio_Effects_DS_Flanger(Int32 streamIndex, Int32 id, Single delay, Single depth, Single feedback, Single frequency, Int32 phase, Boolean waveformTriangle, Single wetDryMix)
        {
            this.player.Audio_Effects_DS_Flanger(streamIndex, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
        }

        /// <summary>
        /// Apply DirectSound gargle effect
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect id</param>
        /// <param name="rateHz">Rate of modulation in hertz (Hz) (1 - 1000).</param>
        /// <param name="waveFormTriangle">Waveform shape of the modulation (TRUE or FALSE). Triangle = True, square = false</param>
        public void Audio_Effects_DS_Gargle(Int32 streamIndex, Int32 id, Int32 rateHz, Boolean waveFormTriangle)
        {
            this.player.Audio_Effects_DS_Gargle(streamIndex, id, rateHz, waveFormTriangle);
        }

        /// <summary>
        /// Apply  DirectSound ParamEQ effect
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effects id</param>
        /// <param name="bandwidth">Bandwidth in semitones (1 - 36).</param>
        /// <param name="center">Center frequency in Hertz (80-16000).</param>
        /// <param name="gain">Boost (or attenuation) in dB (-15 - 15).</param>
        public void Audio_Effects_DS_ParamEQ(Int32 streamIndex, Int32 id, Single bandwidth, Single center, Single gain)
        {
            this.player.Audio_Effects_DS_ParamEQ(streamIndex, id, bandwidth, center, gain);
        }

        /// <summary>
        /// Apply DirectSound Reverb effect
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect id</param>
        /// <param name="diffusion">The reverberation diffusion. Usage: diffusion percentage (0.0 through 100.0)</param>
        /// <param name="decayHFRatio">The high-frequency (HF) decay time. Usage: highfrequency reverberation decay time, in milliseconds. (100.0 through 20000.0)/// </param>
        /// <param name="decayTime">The reverberation decay time. Usage: reverberation decay time, in seconds. (0.1 through 20.0)/// </param>
        /// <param name="density">The reverberation density. Usage: density percentage (0.0 through 100.0)/// </param>
        /// <param name="HFReference">The high-frequency (HF) reference. Usage: High frequency reverberation measurement reference, in hertz. (20.0 through 20000.0)/// </param>
        /// <param name="preset">Generic environment name of the reverberation settings (Generic,PaddedCell, Room, Bathroom, Livingroom, Stoneroom, Auditorium, Concerthall, Cave, Arena, Hangar, CarpetedHallway,Hallway, StoneCorridor, Alley, Forest, City, Mountains, Quarry, Plain, ParkingLot, SewerPipe, Underwater, SmallRoom,MediumRoom,LargeRoom,MediumHall,LargeHall,Plate)
        /// </param>
        /// <param name="reverbStream">Reverberation enabled (auto set when other parameter is adjust)/// </param>
        /// <param name="quality">Numeric value that specifies the quality of the reverb. The range is 0 through 3.
        /// </param>
        /// <param name="reflections">Numeric value that specifies the reflections level. The range is –10,000 through 1,000 millibels (100 is a scale factor that enables a room attenuation setting of up to –100 dB).</param>
        /// <param name="reflectionsDelay">The delay time of the first reflection relative to the direct path in seconds. The range is 0 through 0.3.</param>
        /// <param name="reverb">Numeric value that specifies the reverberation.The range is –10,000 through 2,000 millibels (100 is a scale factor that enables a room attenuation setting of up to –100 dB).</param>
        /// <param name="reverbDelay">The time between the arrival of the first reflection and the start of the late reverberation, in seconds. The range is 0 through 0.1</param>
        /// <param name="room">Numeric value that specifies the room effect level.  The range is -10,000 through 0.1millibels.</param>
        /// <param name="roomHF">Numeric value that specifies the attenuation at high frequencies. The range is –10,000 through 0 millibels.</param>
        /// <param name="roomRollOffFactor">A multiplier for the decay time.</param>
        public void Audio_Effects_DS_Reverb(Int32 streamIndex, Int32 id, Single decayHFRatio, Single decayTime,Single density, Single diffusion, Single HFReference, string preset, Int32 reverbStream,Int32 quality,Int32 reflections,Single reflectionsDelay,Int32 reverb,Single reverbDelay,Int32 room,Int32 roomHF, Single roomRollOffFactor)
        {
            // Seventeen values are passed through positionally. Any change to the parameter order
            // must be made the same way in the engine call, or values will land in the wrong slots
            // without a compile error where the types match.
            this.player.Audio_Effects_DS_Reverb(streamIndex, id, decayHFRatio, decayTime, density, diffusion, HFReference, preset, reverbStream, quality, reflections, reflectionsDelay, reverb, reverbDelay,room, roomHF, roomRollOffFactor);
        }

        /// <summary>
        /// Waves reverb effect
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect id</param>
        /// <param name="highFreqRTRatio">High-frequency RT LF ratio (0fto 1)</param>
        /// <param name="inGain">Input gain (dB) (-96 to 0)</param>
        /// <param name="reverbMix">Reverb mix gain (dB) (-96 to 0)</param>
        /// <param name="reverbTime">Reverb time RT60 (ms) (0.001 - 3000)</param>
        public void Audio_Effects_DS_WavesReverb(Int32 streamIndex, Int32 id, Single highFreqRTRatio, Single inGain, Single reverbMix, Single reverbTime)
        {
            this.player.Audio_Effects_DS_WavesReverb(streamIndex, id, highFreqRTRatio, inGain, reverbMix, reverbTime);
        }

        /// <summary>
        /// Apply audio gain control effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audo stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="attackTime">Attack interval (in ms)</param>
        /// <param name="maxAmplification">Maximum amplify value</param>
        /// <param name="releaseTime">Release interval (in ms)</param>
        public void Audio_Effects_DynamicAmplify(Int32 streamIndex, Int32 id, Int32 attackTime, Int32 maxAmplification, Int32 releaseTime)
        {
            this.player.Audio_Effects_DynamicAmplify(streamIndex, id, attackTime, maxAmplification, releaseTime);
        }

        /// <summary>
        /// Get amplify value for created gain control effect.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect id</param>
        /// <returns>Amplify value</returns>
        public Double Audio_Effects_DynamicAmplify_GetCurrentAmp(Int32 streamIndex, Int32 id)
        {
            // Reads the current gain of a running gain control effect, so it gives a meaningful
            // value only after Audio_Effects_DynamicAmplify has set up that id.
            return this.player.Audio_Effects_DynamicAmplify_GetCurrentAmp(streamIndex, id);
        }

        /// <summary>
        /// Add echo effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="delayAmp">Echo amplify value (100 x Percent)</param>
        /// <param name="delay">Delay time (ms)</param>
        /// <param name="highpass">True - hight pass effect</param>
        /// <param name="killMain">True - kill the main channel</param>
        /// <param name="numDelays">Overtones number</param>
        public void Audio_Effects_EchoDelay(Int32 streamIndex, Int32 id, Int32 delayAmp, Int32 delay, Boolean highpass, Boolean killMain, Byte numDelays)
        {
            this.player.Audio_Effects_EchoDelay(streamIndex, id, delayAmp, delay, highpass, killMain, numDelays);
        }

        /// <summary>
        /// Enable or disable audio effect for stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="enable">True - enable effect</param>
        public void Audio_Effects_Enable(Int32 streamIndex, Int32 id, Boolean enable)
        {
            this.player.Audio_Effects_Enable(streamIndex, id, enable);
        }

        /// <summary>
        /// Add equalizer effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="fftSize">FFT size</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_Equalizer(Int32 streamIndex, Int32 id, VFFFTSize fftSize, Boolean separate)
        {
            this.player.Audio_Effects_Equalizer(streamIndex, id, fftSize, separate);
        }

        /// <summary>
        /// Get value of equalizer band in current preset.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="index">Index of equalizer band in current preset</param>
        /// <returns>(0-36)</returns>
        public Int32 Audio_Effects_Equalizer_Band_Get(Int32 streamIndex, Int32 id, Int32 index)
        {
            // The band index refers to the preset that is currently selected, so a change of
            // preset can change what a given index means.
            return this.player.Audio_Effects_Equalizer_Band_Get(streamIndex, id, index);
        }

        /// <summary>
        /// Set value of equalizer band in current preset.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="index">Index of equalizer band in current preset</param>
        /// <param name="value">0-36</param>
        public void Audio_Effects_Equalizer_Band_Set(Int32 streamIndex, Int32 id, Int32 index, Int32 value)
        {
            this.player.Audio_Effects_Equalizer_Band_Set(streamIndex, id, index, value);
        }

        /// <summary>
        /// Get all DSP built-in presets for equalizer.
        /// </summary>
        /// <returns>List of available presets</returns>
        public List<string> Audio_Effects_Equalizer_Presets()
        {
            // Static list of presets from the engine. The names given to
            // Audio_Effects_Equalizer_Preset_Set are expected to come from this list.
            return this.player.Audio_Effects_Equalizer_Presets();
        }

        /// <summary>
        /// Set preset for equalizer audio effect.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="name">Preset name</param>
        public void Audio_Effects_Equalizer_Preset_Set(Int32 streamIndex, Int32 id, String name)
        {
            this.player.Audio_Effects_Equalizer_Preset_Set(streamIndex, id, name);
        }

        /// <summary>
        /// Apply flanger effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="delay">Delay value</param>
        /// <param name="frequency">Modulation frequency</param>
        /// <param name="phaseInvert">True - Change phase</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_Flanger(Int32 streamIndex, Int32 id, Single delay, Single frequency, Boolean phaseInvert, Boolean separate)
        {
            this.player.Audio_Effects_Flanger(streamIndex, id, delay, frequency, phaseInvert, separate);
        }

        /// <summary>
        /// Apply high pass audio effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="cutOff">Cutoff frequency. Range is [1, (sampling frequency / 2)]</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_HighPass(Int32 streamIndex, Int32 id, Int32 cutOff, Boolean separate)
        {
            this.player.Audio_Effects_HighPass(streamIndex, id, cutOff, separate);
        }

        /// <summary>
        /// Apply low pass audio effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="cutOff">Cutoff frequency. Range is [1, (sampling frequency / 2)]</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_LowPass(Int32 streamIndex, Int32 id, Int32 cutOff, Boolean separate)
        {
            this.player.Audio_Effects_LowPass(streamIndex, id,cutOff,separate);
        }

        /// <summary>
        /// Apply notch audio effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="cutOff">Cutoff frequency. Range is [1, (sampling frequency / 2)]</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_Notch(Int32 streamIndex, Int32 id, Int32 cutOff, Boolean separate)
        {
            this.player.Audio_Effects_Notch(streamIndex, id, cutOff, separate);
        }

        /// <summary>
        /// Apply parametric equalizer audio effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="frequency">Frequence value. Allowed range is 20-22050Hz, the default is 500Hz</param>
        /// <param name="gain">Gain adjustment. Allowed range is -20dB to +20dB, the default value is 0dB</param>
        /// <param name="q">Quality factor. This value defines the bandwitdh of the applied equlization. The higher the value, the narrower the bandwidth and adjustment changes. Allowed range is 1-50. The default is 2.5.</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_ParametricEQ(Int32 streamIndex, Int32 id, Single frequency, Single gain, Single q, Boolean separate)
        {
            this.player.Audio_Effects_ParametricEQ(streamIndex, id, frequency, gain, q, separate);
        }

        /// <summary>
        /// Apply phase invert audio effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="invert">True - enable audio effect</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_PhaseInvert(Int32 streamIndex, Int32 id, Boolean invert, Boolean separate)
        {
            this.player.Audio_Effects_PhaseInvert(streamIndex,id,invert,separate);
        }

        /// <summary>
        /// Apply audio phaser effect to stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="depth">Depth of Phaser warping curve to apply. The default value is 196, allowed range is 0-200.</param>
        /// <param name="dryWetRatio">Dry and Wet Mix. The default value is 128 (50%) Allowed range is 0-255 (0-100%).</param>
        /// <param name="feedback">Output signal to input feedback in percent. Value 0-100. (30 default)</param>
        /// <param name="frequency">Frequency. Minimum is 0.1Hz, maximum is 5Hz. Default is 0.4Hz</param>
        /// <param name="separate">True - if you want to separate stream channels</param>
        /// <param name="stages">Amount of notches on the phaser. Value is 0-24. The defaul value is 4.</param>
        /// <param name="startPhase">Starting Phase in degrees. The default value is 0, minimum is 0, maximum is 360</param>
        public void Audio_Effects_Phaser(Int32 streamIndex, Int32 id, Byte depth, Byte dryWetRatio, Byte feedback, Single frequency, Boolean separate, Byte stages, Single startPhase)
        {
            this.player.Audio_Effects_Phaser(streamIndex, id, depth, dryWetRatio, feedback, frequency, separate, stages, startPhase);
        }

        /// <summary>
        /// Apply pitch scale effect for audio stream.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="fftSize">FFT buffer size</param>
        /// <param name="pitch"> Pitch value (default 0). Range is [-10, 10].</param>
        /// <param name="quality">Quality value (0 - 7)</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        public void Audio_Effects_PitchScale(Int32 streamIndex, Int32 id, VFFFTSize fftSize, Int32 pitch, Byte quality, Boolean separate)
        {
            this.player.Audio_Effects_PitchScale(streamIndex, id, fftSize, pitch, quality,  separate);
        }

        /// <summary>
        /// Apply pitch shift effect for the audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="pitch">Pitch value. Range is [-24, 24].</param>
        public void Audio_Effects_PitchShift(Int32 streamIndex, Int32 id, Int32 pitch)
        {
            this.player.Audio_Effects_PitchShift(streamIndex, id, pitch);
        }

        /// <summary>
        /// Select current channel for apply mono effects.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="channel">Channel index</param>
        public void Audio_Effects_SetCurrentChannel(Int32 streamIndex, Int32 id, Byte channel)
        {
            this.player.Audio_Effects_SetCurrentChannel(streamIndex, id, channel);
        }

        /// <summary>
        /// Apply Sound 3D effect.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="volume">Volume level</param>
        public void Audio_Effects_Sound3D( Int32 streamIndex, Int32 id, Int32 volume)
        {
            this.player.Audio_Effects_Sound3D(streamIndex, id, volume);
        }

        /// <summary>
        /// Apply Tempo audio effect to the stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="tempo">Tempo value. The default value is 0. Allowed range is from -1.
        /// Note that playback tempo can be changed from -100% (meaning playback stops) to anything higher. 
        /// Anything above 0.0 will increase the playback speed.</param>
        public void Audio_Effects_Tempo(Int32 streamIndex, Int32 id, Int32 tempo)
        {
            this.player.Audio_Effects_Tempo(streamIndex,id, tempo);
        }

        /// <summary>
        /// Apply treble enhancer audio effect.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="frequency">Upper boundary for untreated effect in Hz. Allowed range is 1-24000, default 500.</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        /// <param name="volume">Gain value for the treble. Allowed range is -30 - +30, the default is 6.</param>
        public void Audio_Effects_TrebleEnhancer(Int32 streamIndex, Int32 id, Int32 frequency, Boolean separate, Int32 volume)
        {
            this.player.Audio_Effects_TrebleEnhancer(streamIndex, id, frequency, separate, volume);
        }

        /// <summary>
        /// Apply true bass audio effect.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="id">Effect ID</param>
        /// <param name="frequency">Tonal component frequency</param>
        /// <param name="separate">True - if you want to test apply effect for separate stream channels</param>
        /// <param name="volume">Deep bass gain</param>
        public void Audio_Effects_TrueBass(Int32 streamIndex, Int32 id, Int32 frequency, Boolean separate, Int32 volume)
        {
            this.player.Audio_Effects_TrueBass(streamIndex, id, frequency, separate, volume);
        }

        /// <summary>
        /// Set audio stream enabled or disabled.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="enabled">True - enable audio stream</param>
        /// <returns>Returns true if successful</returns>
        public Boolean Audio_SetStream(Int32 streamIndex, Boolean enabled)
        {
            // Returns the engine's result, so a false value can be passed on to the caller.
            return this.player.Audio_SetStream(streamIndex, enabled);
        }

        /// <summary>
        /// Get volume for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <returns>Volume level</returns>
        public Int32 Audio_Volume_Get(Int32 streamIndex)
        {
            return this.player.Audio_Volume_Get(streamIndex);
        }

        /// <summary>
        /// Set volume level for audio stream.
        /// </summary>
        /// <param name="streamIndex">Audio stream index</param>
        /// <param name="volume">Volume level. Range is [0, 100]</param>
        public void Audio_Volume_Set(Int32 streamIndex, Int32 volume)
        {
            this.player.Audio_Volume_Set(streamIndex, volume);
        }

        /// <summary>
        /// Get current playback position in milliseconds.
        /// </summary>
        public Int32 Position_Get_Time()
        {
            return this.player.Position_Get_Time();
        }

        /// <summary>
        /// Convert time in seconds to formatted string (hh:mm:ss).
        /// </summary>
        /// <param name="seconds">Time in seconds</param>
        /// <returns>Formatted string (hh:mm:ss)</returns>
        public static String Helpful_SecondsToTimeFormatted(Int32 seconds)
        {
            // Static, so it can be used without a player instance. For example, 3725 seconds gives
            // 01:02:05.
            return MediaPlayerSlave.Helpful_SecondsToTimeFormatted(seconds);
        }

        /// <summary>
        /// Helpful function: get frame from file.
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="time">Time in seconds</param>
        /// <returns>Bitmap</returns>
        public static System.Drawing.Bitmap Helpful_GetFrameFromFile(String filename, Int32 time)
        {
            // Static helper that opens the file on its own. It does not use or change the playback
            // state of any control.
            return MediaPlayerSlave.Helpful_GetFrameFromFile(filename, time);
        }

        /// <summary>
        /// Get information about the player state.
        /// </summary>
        /// <returns>Returns provider conformation (true - cool want do anything else, false - look for some error)</returns>
        public bool Info_Read()
        {
            // Refreshes stream information in the engine. The return value tells whether reading
            // the information succeeded.
            return this.player.Info_Read();
        }

        /// <summary>
        /// Get information about the player state for DVD.
        /// </summary>
        /// <returns>Returns provider conformation (true - cool want do anything else, false - look for some error)</returns>
        public bool Info_ReadDVD()
        {
            return this.player.Info_ReadDVD();
        }

        /// <summary>
        /// Gets list of available audio streams.
        /// </summary>
        public void Info_Read_Lists()
        {
            this.player.Info_Read_Lists();
        }

        /// <summary>
        /// Move to the next frame (manual playing).
        /// </summary>
        /// <returns>Returns true if successful</returns>
        public Boolean NextFrame()
        {
            // Steps one frame. This is meant for manual, frame-by-frame playback.
            return this.player.NextFrame();
        }

        #region Multiscreen
        /// <summary>
        /// Add screen for multiscreen output.
        /// </summary>
        /// <param name="screenHandle">Screen handle</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        public void MultiScreen_AddScreen(IntPtr screenHandle, int width, int height)
        {
            // The handle is passed on as a raw window handle. The window behind it must stay alive
            // for as long as it is registered as a screen.
            this.player.MultiScreen_AddScreen(screenHandle, width, height);
        }

        /// <summary>
        /// Clear list of screens for multiscreen output.
        /// </summary>
        public void MultiScreen_Clear()
        {
            this.player.MultiScreen_Clear();
        }

        /// <summary>
        /// Set multiscreen parameters
        /// </summary>
        /// <param name="id">Screen ID</param>
        /// <param name="stretch">Stretch video</param>
        /// <param name="flipHorizontal">Horizontal flip</param>
        /// <param name="flipVertical">Vertival flip</param>
        public void MultiScreen_SetParameters(int id, bool stretch, bool flipHorizontal, bool flipVertical)
        {
            this.player.MultiScreen_SetParameters(id, stretch, flipHorizontal, flipVertical);
        }

        /// <summary>
        /// Update multiscreen widow size.
        /// </summary>
        /// <param name="id">Screen ID</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        public void MultiScreen_UpdateSize(int id, int width, int height)
        {
            this.player.MultiScreen_UpdateSize(id, width, height);
        }
        #endregion

        /// <summary>
        /// Reset motion sensor background.
        /// </summary>
        public void MotionDetection_Update()
        {
            // Resets the reference background, so motion is measured against the frames that
            // follow from here on.
            this.player.MotionDetection_Update();
        }

        /// <summary>
        /// Get a current frame number.
        /// </summary>
        /// <returns>Position of frame</returns>
        public int Position_Get_Frame()
        {
            return this.player.Position_Get_Frame();
        }

        /// <summary>
        /// Seek playback to the time.
        /// </summary>
        /// <param name="position">Time in milliseconds</param>
        /// <returns>Returns true if successful</returns>
        public bool Position_Set_Time(int position)
        {
            // Position in milliseconds, matching Position_Get_Time and Duration_Time.
            return this.player.Position_Set_Time(position);
        }

        /// <summary>
        /// Seek playback to the frame.
        /// </summary>
        /// <param name="position">Position in frames</param>
        /// <returns>Returns true if successful</returns>
        public bool Position_Set_Frame(int position)
        {
            // Position in frames, matching Position_Get_Frame and Duration_Frames.
            return this.player.Position_Set_Frame(position);
        }

        /// <summary>
        /// Set playback speed.
        /// </summary>
        /// <returns>Returns true if successful</returns>
        public bool SetSpeed(double speed)
        {
            return this.player.SetSpeed(speed);
        }

        /// <summary>
        /// Check filter has dialog.
        /// </summary>
        /// <param name="name">Filter name</param>
        /// <param name="pageType">Property page type</param>
        /// <returns>Returns true if successful</returns>
        public static bool DirectShow_Filter_Has_Dialog(String name, VFPropertyPage pageType)
        {
            // Static filter helpers act on the DirectShow filters registered on the system, not on
            // this player's graph.
            return MediaPlayerSlave.DirectShow_Filter_Has_Dialog(name, pageType);
        }

        /// <summary>
        /// Get filter merit.
        /// </summary>
        /// <param name="name">Filter name</param>
        /// <returns>Return merit</returns>
        public static UInt32 DirectShow_Filter_Merit_Get(String name)
        {
            return MediaPlayerSlave.DirectShow_Filter_Merit_Get(name);
        }

        /// <summary>
        /// Set filter merit.
        /// </summary>
        /// <param name="name">Filter name</param>
        /// <param name="merit">Merit value</param>
        /// <returns>Returns true if successful</returns>
        public static bool DirectShow_Filter_Merit_Set(String name, UInt32 merit)
        {
            // Changes the system-wide merit of the named filter, so the result affects filter
            // selection outside this control as well.
            return MediaPlayerSlave.DirectShow_Filter_Merit_Set(name,  merit);
        }

        /// <summary>
        /// Show dialog for filter.
        /// </summary>
        /// <param name="parent">Parent for window</param>
        /// <param name="name">Filter name</param>
        /// <param name="pageType">Page type</param>
        public static void DirectShow_Filter_Show_Dialog(IntPtr parent, String name, VFPropertyPage pageType)
        {
            MediaPlayerSlave.DirectShow_Filter_Show_Dialog(parent, name, pageType);
        }

        /// <summary>
        /// Add filter to the filter's blacklist.
        /// </summary>
        /// <param name="filter">Filter name</param>
        public void DirectShow_Filters_Blacklist_Add(String filter)
        {
            // The blacklist is kept per player instance, unlike the static merit methods above.
            this.player.DirectShow_Filters_Blacklist_Add(filter);
        }

        /// <summary>
        /// Clear the filter's blacklist.
        /// </summary>
        public void DirectShow_Filters_Blacklist_Clear()
        {
            this.player.DirectShow_Filters_Blacklist_Clear();
        }

        /// <summary>
        /// Get duration in frames for current file.
        /// </summary>
        /// <returns>Time in frames</returns>
        public long Duration_Frames()
        {
            return this.player.Duration_Frames();
        }

        /// <summary>
        /// Get duration in milliseconds for current file.
        /// </summary>
        /// <returns>Time in milliseconds</returns>
        public int Duration_Time()
        {
            return this.player.Duration_Time();
        }

        /// <summary>
        /// Check if Enhanced Video Renderer (EVR) supported.
        /// </summary>
        /// <returns>Returns true if EVR is supported</returns>
        public bool Filter_Supported_EVR()
        {
            // Instance method only in form. It forwards to a static check that does not depend on
            // this player.
            return MediaPlayerSlave.Filter_Supported_EVR();
        }

        /// <summary>
        /// Check if Video Mixing Renderer (VMR9) supported.
        /// </summary>
        /// <returns>Returns true if VMR9 is supported</returns>
        public bool Filter_Supported_VMR9()
        {
            return MediaPlayerSlave.Filter_Supported_VMR9();
        }

        /// <summary>
        /// Get current frame in bitmap image.
        /// </summary>
        /// <returns>Bitmap</returns>
        public  Bitmap Frame_GetCurrent()
        {
            // Takes a snapshot of the frame that is currently shown. Frame_Save and
            // Frame_GetCurrentAsBuffer give the same frame in other forms.
            return this.player.Frame_GetCurrent();
        }

        /// <summary>
        /// Copy current frame to the clipboard.
        /// </summary>
        public void Frame_CopyToClipboard()
        {
            this.player.Frame_CopyToClipboard();
        }

        /// <summary>
        /// Get current frame as buffer.
        /// </summary>
        /// <returns>Current frame as bitmap buffer (byte array)</returns>
        public byte[] Frame_GetCurrentAsBuffer()
        {
            return this.player.Frame_GetCurrentAsBuffer();
        }

        /// <summary>
        /// Save current frame to the file.
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="format">Image format</param>
        /// <param name="quality">JPEG quality (if saving to JPEG format)</param>
        public void Frame_Save(String filename, VFImageFormat format, Int32 quality)
        {
            // The quality value is used only when saving to JPEG format.
            this.player.Frame_Save(filename, format, quality);
        }

        /// <summary>
        /// Initialize OSD engine.
        /// </summary>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Init()
        {
            // OSD layer calls are expected to follow OSD_Init. OSD_Destroy ends that engine
            // session.
            return this.player.OSD_Init();
        }

        /// <summary>
        /// Destroy OSD engine.
        /// </summary>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Destroy()
        {
            return this.player.OSD_Destroy();
        }

        /// <summary>
        /// Apply OSD immediately.
        /// </summary>
        /// <param name="id">Layer ID</param>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Layers_Apply(int id)
        {
            // Layer changes are drawn off screen until this call pushes the given layer to the
            // display.
            return this.player.OSD_Layers_Apply(id);
        }

        /// <summary>
        /// Clear all OSD layers.
        /// </summary>
        public void OSD_Layers_Clear()
        {
            this.player.OSD_Layers_Clear();
        }

        /// <summary>
        /// Create OSD layer.
        /// </summary>
        /// <param name="left">Left position</param>
        /// <param name="top">Top position</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Layers_Create(int left, int top, int width, int height)
        {
            // Returns only success or failure, not an id. Layer ids are assigned by the engine.
            return this.player.OSD_Layers_Create(left, top, width, height);
        }

        /// <summary>
        /// Delete OSD layer.
        /// </summary>
        /// <param name="id">Layer ID</param>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Layers_Delete(int id)
        {
            return this.player.OSD_Layers_Delete(id);
        }

        /// <summary>
        /// Draw image from file.
        /// </summary>
        /// <param name="id">Layer ID</param>
        /// <param name="filename">File name</param>
        /// <param name="left">Left poisition</param>
        /// <param name="top">Top position</param>
        /// <param name="useColorKey">Use color key for image</param>
        /// <param name="colorKey">Key color</param>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Layers_Draw_ImageFromFile(int id, string filename, int left, int top, bool useColorKey, Color colorKey)
        {
            return this.player.OSD_Layers_Draw_ImageFromFile(id, filename, left, top, useColorKey, colorKey);
        }

        /// <summary>
        /// Draw image from file
        /// </summary>
        /// <param name="id">Layer ID</param>
        /// <param name="filename">File name</param>
        /// <param name="srcLeft">Source left</param>
        /// <param name="srcTop">Source top</param>
        /// <param name="srcWidth">Source width</param>
        /// <param name="srcHeight">Source height</param>
        /// <param name="destLeft">Destination left</param>
        /// <param name="destTop">Destination top</param>
        /// <param name="destWidth">Destination width</param>
        /// <param name="destHeight">Destination height</param>
        /// <param name="useColorKey">Use color key</param>
        /// <param name="colorKey">Color key</param>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Layers_Draw_ImageFromFileEx(int id, string filename, int srcLeft, int srcTop, int srcWidth, int srcHeight, int destLeft, int destTop, int destWidth, int destHeight, bool useColorKey, Color colorKey)
        {
            return this.player.OSD_Layers_Draw_ImageFromFileEx(id, filename, srcLeft, srcTop, srcWidth, srcHeight, destLeft, destTop, destWidth, destHeight, useColorKey, colorKey);
        }

        /// <summary>
        /// Draw text.
        /// </summary>
        /// <param name="id">Layer ID</param>
        /// <param name="left">left position</param>
        /// <param name="top">top position</param>
        /// <param name="text">text</param>
        /// <param name="font">font</param>
        /// <param name="color">color</param>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Layers_Draw_Text(int id, int left, int top, String text, Font font, Color color)
        {
            return this.player.OSD_Layers_Draw_Text(id, left, top, text, font, color);
        }

        /// <summary>
        /// Get OSD layer as Bitmap.
        /// </summary>
        /// <param name="id">Layer ID</param>
        /// <param name="bitmap">bitmap</param>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Layers_GetBitmap(int id, out Bitmap bitmap)
        {
            // On return, the out bitmap holds whatever the engine wrote to it. Check the result
            // before using it.
            return this.player.OSD_Layers_GetBitmap(id, out bitmap);
        }

        /// <summary>
        /// Set OSD layer transparency.
        /// </summary>
        /// <param name="id">Layer ID</param>
        /// <param name="value">Value 0 - 255</param>
        /// <returns>Returns true if OK</returns>
        public bool OSD_Layers_SetTransparency(int id, byte value)
        {
            // Byte range 0 to 255, so out-of-range values cannot be passed in.
            return this.player.OSD_Layers_SetTransparency(id, value);
        }

        /// <summary>
        /// Pause playback.
        /// </summary>
        public void Pause()
        {
            this.player.Pause();
        }

        /// <summary>
        /// Resume playback (after pausing).
        /// </summary>
        public void Resume()
        {
            this.player.Resume();
        }

        /// <summary>
        /// Request for repaint.
        /// </summary>
        public void Screen_Update()
        {
            this.player.Screen_Update();
        }

        ///<summary>
        /// Sets license key.
        /// </summary>
        /// <param name="licenseKey">License key.</param>
        public void SetLicenseKey(String licenseKey)
        {
            this.player.SetLicenseKey(licenseKey);
        }
        #endregion

        #region Public procedures
        /// <summary>
        /// Start or continue playing using the new source.
        /// </summary>
        public void Play()
        {
            // Each handler is removed and then added again before playback. Repeated calls to Play
            // therefore do not attach the same handler twice, which would make every event fire
            // once per earlier Play.
            this.player.OnError -= this.OnError;
            // The delegate value of this control's event at this moment is copied into the engine.
            // Handlers attached to this control after Play are not forwarded until Play is called
            // again.
            this.player.OnError += this.OnError;
            this.player.OnDVDChapterChanged -= this.OnDVDChapterChanged;
            this.player.OnDVDChapterChanged += this.OnDVDChapterChanged;
            this.player.OnDVDDomainChanged -= this.OnDVDDomainChanged;
            this.player.OnDVDDomainChanged += this.OnDVDDomainChanged;
            this.player.OnDVDParentalLevelChanged -= this.OnDVDParentalLevelChanged;
            this.player.OnDVDParentalLevelChanged += this.OnDVDParentalLevelChanged;
            this.player.OnDVDPlaybackError -= this.OnDVDPlaybackError;
            this.player.OnDVDPlaybackError += this.OnDVDPlaybackError;
            this.player.OnDVDTitleChanged -= this.OnDVDTitleChanged;
            this.player.OnDVDTitleChanged += this.OnDVDTitleChanged;
            this.player.OnFilterAdded -= this.OnFilterAdded;
            this.player.OnFilterAdded += this.OnFilterAdded;
            this.player.OnVideoFrameBitmap -= this.OnVideoFrameBitmap;
            this.player.OnVideoFrameBitmap += this.OnVideoFrameBitmap;
            this.player.OnVideoFrameBuffer -= this.OnVideoFrameBuffer;
            this.player.OnVideoFrameBuffer += this.OnVideoFrameBuffer;
            this.player.OnAudioFrameBuffer -= this.OnAudioFrameBuffer;
            this.player.OnAudioFrameBuffer += this.OnAudioFrameBuffer;
            this.player.OnAudioVUMeter -= this.OnAudioVUMeter;
            this.player.OnAudioVUMeter += this.OnAudioVUMeter;
            this.player.OnMotion -= this.OnMotion;
            this.player.OnMotion += this.OnMotion;
            this.player.OnAForgeMotionDetection -= this.OnAForgeMotionDetection;
            this.player.OnAForgeMotionDetection += this.OnAForgeMotionDetection;
            this.player.OnStart -= this.OnStart;
            this.player.OnStart += this.OnStart;
            this.player.OnStop -= this.OnStop;
            this.player.OnStop += this.OnStop;

            // The engine is started only after all events are wired, so the first start, error or
            // frame events can reach the handlers.
            this.player.Play();
        }

        /// <summary>
        /// Stop playback and release resources.
        /// </summary>
        public void Stop()
        {
            // Releases the engine's playback resources. Events stay wired, and the next Play
            // rewires them in any case.
            this.player.Stop();
        }
        #endregion

        #region Video effects

        /// <summary>
        /// Creates video effect.
        /// </summary>
        /// <param name="id">Video effect identifier - should be unique</param>
        /// <param name="effect">Effect</param>
        public void Video_Effect_Ex(int id, int startTime, int stopTime, bool enabled, VFVideoEffectType effect, double amount )
        {
            // The id must be unique among video effects. Video_Effects_Remove and the parameter
            // methods find an effect by this id.
            this.player.Video_Effect_Ex(id, startTime, stopTime, enabled, effect, amount);
        }

        /// <summary>
        /// Clears the video effect list.
        /// </summary>
        public void Video_Effects_Clear()
        {
            this.player.Video_Effects_Clear();
        }

        /// <summary>
        /// Enables the Blend Deinterlace Filter 
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="threshold1">Motion threshold (pixel luma difference) to blend in the first phase. Valid values are 1-255</param>
        /// <param name="threshold2">Motion threshold (pixel luma difference) to blend in the second phase. Valid values are 1-255.</param>
        /// <param name="constants1">Blending constant to use in first phase. Valid values are 0.0-1.0. A value of 0.5 provides a "typical" blend of the lines in the frame. You can use higher values to give more priority to the top field; lower values provide more priority to the bottom field.</param>
        /// <param name="constants2">Blending constant to use in second phase. Valid values are 0.0-1.0. A value of 0.5 provides a "typical" blend of the lines in the frame. You can use higher values to give more priority to the top field; lower values provide more priority to the bottom field.</param>
        public void Video_Effects_Deinterlace_Blend(int id, int startTime, int stopTime, bool enabled, byte threshold1, byte threshold2, double constants1, double constants2)
        {
            // Thresholds are bytes, so the type limits them to 0 to 255. The documented minimum of
            // 1 is not checked here.
            this.player.Video_Effects_Deinterlace_Blend(id, startTime, stopTime, enabled, threshold1, threshold2, constants1, constants2);
        }

        /// <summary>
        /// Enables the CAVT deinterlace filter.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="threshold">Motion threshold (0-100). The default value is 50.</param>
        public void Video_Effects_Deinterlace_CAVT(int id, int startTime, int stopTime, bool enabled, byte threshold)
        {
            this.player.Video_Effects_Deinterlace_CAVT(id, startTime, stopTime, enabled, threshold);
        }

        /// <summary>
        /// Enables the Triangle deinterlace filter.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="weight">Weight of the anti-aliasing filter.</param>
        public void Video_Effects_Deinterlace_Triangle(int id, int startTime, int stopTime, bool enabled, byte weight)
        {
            this.player.Video_Effects_Deinterlace_Triangle(id, startTime, stopTime, enabled, weight);
        }

        /// <summary>
        /// Enables the Adaptive denoise filter.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="threshold">Threshold setting.  Suggested values are 4-12 for old videotapes, 1-3 for scanned film.</param>
        /// <param name="blurMode">Strength setting.  Suggested range is 0-4.</param>
        public void Video_Effects_Denoise_Adaptive(int id, int startTime, int stopTime, bool enabled, byte threshold, byte blurMode)
        {
            this.player.Video_Effects_Denoise_Adaptive(id, startTime, stopTime, enabled, threshold, blurMode);
        }

        /// <summary>
        /// Enables the CAST denoise filter.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        public void Video_Effects_Denoise_CAST(int id, int startTime, int stopTime, bool enabled)
        {
            this.player.Video_Effects_Denoise_CAST(id, startTime, stopTime, enabled);
        }

        /// <summary>
        /// Updates CAST denoise filter parameters.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="enabled">True if enabled</param>
        /// <param name="temporalDifferenceThreshold">Temporal difference threshold to determine if a block has motion.</param>
        /// <param name="numberOfMotionPixelsThreshold">Threshold to determine if a block on an edge has motion. This parameter helps to determine motion more reliably on an edge.</param>
        /// <param name="strongEdgeThreshold">Threshold to determine If an edge is a strong edge or not. This parameter is useful to enhance the edge.</param>
        /// <param name="blockWidth">Block width.</param>
        /// <param name="blockHeight">Block height.</param>
        /// <param name="edgePixelWeight">Weight for a pixel on an edge.</param>
        /// <param name="nonEdgePixelWeight">Weight for a pixel off edge.</param>
        /// <param name="gaussianThresholdY">Gaussian filter threshold for Y (luma).</param>
        /// <param name="gaussianThresholdUv">Gaussian filter threshold for UV (chrominance).</param>
        /// <param name="historyWeight">History frame weight.</param>
        public void Video_Effects_Denoise_CAST_Parameters(int id, bool enabled, byte temporalDifferenceThreshold, byte numberOfMotionPixelsThreshold, byte strongEdgeThreshold, byte blockWidth, byte blockHeight, byte edgePixelWeight, byte nonEdgePixelWeight, byte gaussianThresholdY, byte gaussianThresholdUv, byte historyWeight)
        {
            // No start or stop time here. This only updates the parameters of a CAST effect
            // already created with the same id.
            this.player.Video_Effects_Denoise_CAST_Parameters(id, enabled, temporalDifferenceThreshold, numberOfMotionPixelsThreshold, strongEdgeThreshold, blockWidth, blockHeight, edgePixelWeight, nonEdgePixelWeight, gaussianThresholdY, gaussianThresholdUv, historyWeight);
        }

        /// <summary>
        /// Enables the Mosquito denoise filter.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        public void Video_Effects_Denoise_Mosquito(int id, int startTime, int stopTime, bool enabled)
        {
            this.player.Video_Effects_Denoise_Mosquito(id, startTime, stopTime, enabled);
        }

        /// <summary>
        /// Enables the Filter - Blue effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        public void Video_Effects_Filter_Blue(int id, int startTime, int stopTime, bool enabled, int min, int max, bool secondMode)
        {
            this.player.Video_Effects_Filter_Blue(id, startTime, stopTime, enabled, min, max, secondMode);
        }

        /// <summary>
        /// Enables the Filter - Green effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        public void Video_Effects_Filter_Green(int id, int startTime, int stopTime, bool enabled, int min, int max, bool secondMode)
        {
            this.player.Video_Effects_Filter_Green(id, startTime, stopTime, enabled, min, max, secondMode);
        }

        /// <summary>
        /// Enables the Filter - Red effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        public void Video_Effects_Filter_Red(int id, int startTime, int stopTime, bool enabled, int min, int max, bool secondMode)
        {
            this.player.Video_Effects_Filter_Red(id, startTime, stopTime, enabled, min, max, secondMode);
        }

        /// <summary>
        /// Enables the Marble effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="scale">Amount of dislacement in both horizontal and vertical directions. Minimum is 0 and maximum is 1. Default value is 0.6</param>
        /// <param name="turbulence">Amount of turbulence in the marble. Minimum is 1, maximum is 100. Default value is 15.</param>
        public void Video_Effects_Marble(int id, int startTime, int stopTime, bool enabled, double scale, int turbulence)
        {
            this.player.Video_Effects_Marble(id, startTime, stopTime, enabled, scale, turbulence);
        }

        /// <summary>
        /// Enables the Picture logo effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="filename">PNG or BMP file name. BMP file render super fast, PNG - slow.</param>
        /// <param name="x">X coordinate of upper left corner</param>
        /// <param name="y">Y coordinate of upper left corner</param>
        public void Video_Effects_Picture_Logo(int id, int startTime, int stopTime, bool enabled, String filename, uint x, uint y)
        {
            // Coordinates are unsigned, so a negative offset cannot be passed in, unlike
            // Video_Effects_Picture_Logo_Ex.
            this.player.Video_Effects_Picture_Logo(id, startTime, stopTime, enabled, filename, x, y);
        }

        /// <summary>
        /// Enables the Picture logo effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="filename">PNG or BMP file name. BMP file render super fast, PNG - slow.</param>
        /// <param name="x">X coordinate of upper left corner</param>
        /// <param name="y">Y coordinate of upper left corner</param>
        public void Video_Effects_Picture_Logo_Ex(string filename, int id, int startTime, int stopTime, bool enabled, int x, int y, Bitmap bitmap, int transparencyLevel, Color colorKey, bool useColorKey)
        {
            // The filename comes first in this overload, unlike the other effect methods that
            // start with the id.
            this.player.Video_Effects_Picture_Logo_Ex(filename, id, startTime, stopTime, enabled, x, y, bitmap, transparencyLevel, colorKey, useColorKey);
        }

        /// <summary>
        /// Removes video effect from the stream.
        /// </summary>
        /// <param name="id">Video effect identifier</param>
        public void Video_Effects_Remove(int id)
        {
            this.player.Video_Effects_Remove(id);
        }

        /// <summary>
        /// Enables the Shake down effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="factor">Control the "jumpiness" of the video. Minimum value is 0. Maximum value is 200. Default value is 25.</param>
        public void Video_Effects_ShakeDown(int id, int startTime, int stopTime, bool enabled, int factor)
        {
            this.player.Video_Effects_ShakeDown(id, startTime, stopTime, enabled, factor);
        }

        /// <summary>
        /// Enables the Text logo effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="text">Source text</param>
        /// <param name="x">X coordinate of upper left text corner</param>
        /// <param name="y">Y coordinate of upper left text corner</param>
        /// <param name="transparentBg">True to enable background transparency</param>
        /// <param name="font">Font</param>
        /// <param name="fontColor">Text color</param>
        /// <param name="backgroundColor">Background color</param>
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, String text, int x, int y, bool transparentBg, Font font, Color fontColor, Color backgroundColor)
        {
            // A null font leaves the call with nothing to pass, so the effect is silently not
            // created.
            if (font == null)
            {
                return;
            }

            // The font is split into name, size and style flags. The size is truncated to an int,
            // so a 10.5-point font is sent as 10. Only Bold, Italic, Underline and Strikeout are
            // carried over.
            this.player.Video_Effects_Text_Logo(id, startTime, stopTime, enabled, text, x, y, transparentBg, font.Name, (int)font.Size, font.Bold, font.Italic, font.Underline, font.Strikeout, fontColor, backgroundColor);
        }
        /// <summary>
        /// Enables the Text logo effect.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="startTime">Effect start time</param>
        /// <param name="stopTime">Effect stop time</param>
        /// <param name="enabled">True to enable the effect</param>
        /// <param name="text">Source text</param>
        /// <param name="x">X coordinate of upper left text corner</param>
        /// <param name="y">Y coordinate of upper left text corner</param>
        /// <param name="transparentBg">True to enable background transparency</param>
        /// <param name="font">Font</param>
        /// <param name="fontColor">Text color</param>
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, String text, int x, int y, Font font, Color fontColor)
        {
            // Same silent return on a null font as in the overload above.
            if (font == null)
            {
                return;
            }

            // The same font split and truncation as above, without the background options.
            this.player.Video_Effects_Text_Logo(id, startTime, stopTime, enabled, text, x, y, font.Name, (int)font.Size, font.Bold, font.Italic, font.Underline, font.Strikeout, fontColor);
        }

        /// <summary>
        /// Configures the effects parameters for text.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="mode">Text effect mode</param>
        /// <param name="innerColor">Inner text color</param>
        /// <param name="outerColor">Outer text color</param>
        /// <param name="innerSize">Inner text size</param>
        /// <param name="outerSize">Outer text size</param>
        public void Video_Effects_Text_Logo_Parameters_Effect(int id, VFTextEffectMode mode, Color innerColor, Color outerColor, int innerSize, int outerSize)
        {
            // Text parameter methods address a text logo effect that was created earlier with the
            // same id.
            this.player.Video_Effects_Text_Logo_Parameters_Effect(id, mode, innerColor, outerColor, innerSize, outerSize);
        }

        /// <summary>
        /// Configures the text gradient parameters.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="gradientEnabled">True to enable gradient mode</param>
        /// <param name="mode">Gradient mode</param>
        /// <param name="color1">Color 1</param>
        /// <param name="color2">Color 2</param>
        public void Video_Effects_Text_Logo_Parameters_Gradient(int id, bool gradientEnabled, VFTextGradientMode mode, Color color1, Color color2)
        {
            this.player.Video_Effects_Text_Logo_Parameters_Gradient(id, gradientEnabled, mode, color1, color2);
        }

        /// <summary>
        /// Configures the text rectangle parameters.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="rectEnabled">True to enable text rectangle</param>
        /// <param name="rectWidth">Rectangle width</param>
        /// <param name="rectHeight">Rectangle height</param>
        public void Video_Effects_Text_Logo_Parameters_Rect(int id, bool rectEnabled, int rectWidth, int rectHeight)
        {
            this.player.Video_Effects_Text_Logo_Parameters_Rect(id, rectEnabled, rectWidth, rectHeight);
        }

        /// <summary>
        /// Configures the text rotation and flip modes.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="rotationMode">Text rotation mode</param>
        /// <param name="flipMode">Text flip mode</param>
        public void Video_Effects_Text_Logo_Parameters_Rotate(int id, VFTextRotationMode rotationMode, VFTextFlipMode flipMode)
        {
            this.player.Video_Effects_Text_Logo_Parameters_Rotate(id, rotationMode, flipMode);
        }

        /// <summary>
        /// Configures the text shape parameters.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="shapeEnabled">True to enable text shape.</param>
        /// <param name="type">Text shape type</param>
        /// <param name="x">X offset from text to shape</param>
        /// <param name="y">YX offset from text to shape</param>
        /// <param name="width">Shape width</param>
        /// <param name="height">Shape height</param>
        /// <param name="color">Shape color</param>
        public void Video_Effects_Text_Logo_Parameters_Shape(int id, bool shapeEnabled, VFTextShapeType type, int x, int y, int width, int height, Color color)
        {
            this.player.Video_Effects_Text_Logo_Parameters_Shape(id, shapeEnabled, type, x, y, width, height, color);
        }

        /// <summary>
        /// Configures text parameters.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="backgroundTransparent">True to set transparent background.</param>
        /// <param name="backgroundColor">Text background color</param>
        /// <param name="vertical">Vertical or horizontal mode</param>
        /// <param name="rightToLeft">True to enable right-to-left mode</param>
        /// <param name="align">Text allignment</param>
        /// <param name="antialiasing">True to use antialiasing</param>
        /// <param name="drawMode">Returns a value containing the raster operation for merging the outline and inner text bitmaps.</param>
        public void Video_Effects_Text_Logo_Parameters_Text(int id, bool backgroundTransparent, Color backgroundColor, bool vertical, bool rightToLeft, VFTextAlign align, VFTextAntialiasingMode antialiasing, VFTextDrawMode drawMode)
        {
            this.player.Video_Effects_Text_Logo_Parameters_Text(id,backgroundTransparent, backgroundColor, vertical, rightToLeft, align, antialiasing, drawMode);
        }

        /// <summary>
        /// Sets text effect overall transparency.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="transparency">Overall transparency value (0 - 255)</param>
        public void Video_Effects_Text_Logo_Parameters_Transparency(int id, int transparency)
        {
            this.player.Video_Effects_Text_Logo_Parameters_Transparency(id, transparency);
        }

        /// <summary>
        /// Updates text options.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="enabled">True if updates are enabled.</param>
        public void Video_Effects_Text_Logo_Parameters_Update(int id, bool enabled)
        {
            // Settings made through the text parameter methods for this id are applied or held
            // depending on this flag.
            this.player.Video_Effects_Text_Logo_Parameters_Update(id, enabled);
        }

        /// <summary>
        /// Configures date-time text parameters.
        /// </summary>
        /// <param name="id">Video effect unique id</param>
        /// <param name="enabled">True if date-time mode is enabled.</param>
        /// <param name="mask">Text mask</param>
        public void Video_Effects_Text_Logo_Parameters_DateTimeMode(int id, bool enabled, string mask)
        {
            this.player.Video_Effects_Text_Logo_Parameters_DateTimeMode(id, enabled, mask);
        }

        /// <summary>
        /// Returns the deinterlace mode names the engine holds. Call
        /// Video_Renderer_Deinterlace_Modes_Fill first so the list is filled.
        /// </summary>
        public List<string> Video_Renderer_Deinterlace_Modes()
        {
            return this.player.Video_Renderer_Deinterlace_Modes();
        }

        /// <summary>
        /// Fills the engine's list of deinterlace modes that Video_Renderer_Deinterlace_Modes
        /// returns.
        /// </summary>
        public void Video_Renderer_Deinterlace_Modes_Fill()
        {
            this.player.Video_Renderer_Deinterlace_Modes_Fill();
        }

        /// <summary>
        /// Reads the allowed range, default and step for one renderer adjustment. The out values
        /// are meaningful only when true is returned.
        /// </summary>
        public bool Video_Renderer_VideoAdjust_GetRanges(VFVideoRendererAdjustment adjustment, out float min, out float max, out float @default, out float step)
        {
            return this.player.Video_Renderer_VideoAdjust_GetRanges(adjustment, out min, out max, out @default, out step);
        }

        /// <summary>
        /// Current value of one renderer adjustment. Valid only when true is returned.
        /// </summary>
        public bool Video_Renderer_VideoAdjust_GetValues(VFVideoRendererAdjustment adjustment, out float value)
        {
            return this.player.Video_Renderer_VideoAdjust_GetValues(adjustment, out value);
        }

        /// <summary>
        /// Values are expected to fall within the range reported by
        /// Video_Renderer_VideoAdjust_GetRanges.
        /// </summary>
        public bool Video_Renderer_VideoAdjust_SetValue(VFVideoRendererAdjustment adjustment, float value)
        {
            return this.player.Video_Renderer_VideoAdjust_SetValue(adjustment, value);
        }

        /// <summary>
        /// Reports which of the four adjustments the current renderer supports. The boolean result
        /// tells whether the query itself succeeded.
        /// </summary>
        public bool Video_Renderer_VideoAdjust_GetSupported(out bool brightness, out bool contrast, out bool hue, out bool saturation)
        {
            return this.player.Video_Renderer_VideoAdjust_GetSupported(out brightness, out contrast, out hue, out saturation);
        }

        #endregion // Video effects

        #region Public properties

        #region General
        /// <summary>
        /// Enable playback in a loop.
        /// </summary>
        [Category("Main")]
        public bool Loop
        {
            get { return this.player.Loop; }
            set { this.player.Loop = value; }
        }

        [Category("Video renderer")]
        public bool Screen_Aspect_Ratio_Override
        {
            // Selects whether Screen_Aspect_Ratio_X and Screen_Aspect_Ratio_Y are used instead of
            // the source's own aspect ratio.
            get { return player.Screen_Aspect_Ratio_Override; }
            set { player.Screen_Aspect_Ratio_Override = value; }
        }

        /// <summary>
        /// Gets or sets the screen aspect ration override (important for EVR).
        /// </summary>
        [Category("Video renderer")]
        public int Screen_Aspect_Ratio_X
        {
            get { return this.player.Screen_Aspect_Ratio_X; }
            set { this.player.Screen_Aspect_Ratio_X = value; }
        }

        /// <summary>
        /// Gets or sets the screen aspect ration override (important for EVR).
        /// </summary>
        [Category("Video renderer")]
        public int Screen_Aspect_Ratio_Y
        {
            get { return this.player.Screen_Aspect_Ratio_Y; }
            set { this.player.Screen_Aspect_Ratio_Y = value; }
        }

        #endregion // General

        #region Audio and video

        /// <summary>
        /// Gets or sets audio output device name.
        /// </summary>
        [Category("Main")]
        public String Audio_Output_Device
        {
            get { return player.Audio_Output_Device; }
            set { this.player.Audio_Output_Device = value; }
        }
       
        /// <summary>
        /// Set or get the audio sample grabber state.
        /// </summary>
        [Category("Main")]
        public Boolean Audio_Play
        {
            // Same engine value as Audio_PlayAudio; both properties read and write it.
            get { return this.player.Audio_Play; }
            set { this.player.Audio_Play = value; }
        }

        

        [Category("Main")]
        public bool Audio_Effects_Enabled
        {
            get { return player.Audio_Effects_Enabled; }
            // Master switch for the audio effects added through the Audio_Effects methods.
            set { player.Audio_Effects_Enabled = value; }
        }
        #endregion

        #region Other
        /// <summary>
        /// Get or set current debug folder.
        /// </summary>
        [Category("Main")]
        public string Debug_Dir
        {
            get { return this.player.Debug_Dir; }
            set { this.player.Debug_Dir = value; }
        }

        /// <summary>
        /// Get or set current filename/URL for playback.
        /// </summary>
        [Category("Main")]
        public String FilenameOrURL
        {
            get { return this.player.FilenameOrURL; }
            set { this.player.FilenameOrURL = value; }
        }
        #endregion
        #region Streaming buffer

        /// <summary>
        /// Set or get the memory stream for playback described with IStream interface.
        /// </summary>
        [Category("Memory playback")]
        public IStream Source_Stream
        {
            get { return this.player.Source_Stream; }
            // Used when Source_Mode selects stream playback, together with Source_Stream_Size.
            set { this.player.Source_Stream = value; }
        }

        /// <summary>
        /// Set or get playback source mode: FILE, URL or STREAM.
        /// </summary>
        [Category("Memory playback")]
        public VFMediaPlayerSource Source_Mode
        {
            get { return this.player.Source_Mode; }
            set { this.player.Source_Mode = value; }
        }

        /// <summary>
        /// Get or set the size of stream for playback (described in Source_Stream)
        /// </summary>
        [Category("Memory playback")]
        public int Source_Stream_Size
        {
            get { return this.player.Source_Stream_Size; }
            // Size in bytes of the data behind Source_Stream, as an int. This limits it to
            // int.MaxValue.
            set { this.player.Source_Stream_Size = value; }
        }
        #endregion

        #region Playback section selection

        [Category("Main")]
        public bool Selection_Active
        {
            // When active, playback is limited to the range from Selection_Start to
            // Selection_Stop.
            get { return this.player.Selection_Active; }
            set { this.player.Selection_Active = value; }
        }

        [Category("Main")]
        public int Selection_Start
        {
            get { return player.Selection_Start; }
            set { player.Selection_Start = value; }
        }

        [Category("Main")]
        public int Selection_Stop
        {
            get { return player.Selection_Stop; }
            set { player.Selection_Stop = value; }
        }

        [Category("Memory playback")]
        public bool Source_Stream_AudioPresent
        {
            get { return player.Source_Stream_AudioPresent; }
            // Tells the engine what the stream holds, since a memory stream has no file name to
            // probe by.
            set { player.Source_Stream_AudioPresent = value; }
        }

        [Category("Memory playback")]
        public bool Source_Stream_VideoPresent
        {
            get { return player.Source_Stream_VideoPresent; }
            set { player.Source_Stream_VideoPresent = value; }
        }
        #endregion

        /// <summary>
        /// Gets or sets audio output device.
        /// </summary>
        [Category("Main")]
        public String Audio_OutputDevice
        {
            // Alias of Audio_Output_Device; both read and write the same engine value.
            get { return player.Audio_Output_Device; }
            set { player.Audio_Output_Device = value; }
        }

        /// <summary>
        /// Get a list of available audio output devices.
        /// </summary>
        [Category("Main")]
        public List<string> Audio_OutputDevices
        {
            // Calls the engine on every read, so the list reflects the devices present at that
            // moment. Cache it rather than read it in a loop.
            get { return player.Audio_OutputDevices(); }
        }

        /// <summary>
        /// Set or get the audio sample grabber state.
        /// </summary>
        [Category("Main")]
        public Boolean Audio_PlayAudio
        {
            // Alias of Audio_Play.
            get { return this.player.Audio_Play; }
            set { this.player.Audio_Play = value; }
        }

        /// <summary>
        /// Set or get the audio sample grabber state.
        /// </summary>
        [Category("Main")]
        public Boolean Audio_Sample_Grabber_Enabled
        {
            get { return this.player.Audio_Sample_Grabber_Enabled; }
            // Controls whether OnAudioFrameBuffer has data to raise.
            set { this.player.Audio_Sample_Grabber_Enabled = value; }
        }

        /// <summary>
        /// Set or get the audio VU Meter state.
        /// </summary>
        [Category("Main")]
        public bool Audio_VUMeter_Enabled
        {
            get { return this.player.Audio_VUMeter_Enabled; }
            // Controls whether OnAudioVUMeter is raised.
            set { this.player.Audio_VUMeter_Enabled = value; }
        }

        /// <summary>
        /// Set or get chroma key color.
        /// </summary>
        [Category("Chroma key")]
        public VFChromaColor ChromaKey_Color
        {
            get { return this.player.ChromaKey_Color; }
            set { this.player.ChromaKey_Color = value; }
        }

        /// <summary>
        /// Set or get chroma key contrast high value.
        /// </summary>
        [Category("Chroma key")]
        public int ChromaKey_ContrastHigh
        {
            get { return this.player.ChromaKey_ContrastHigh; }
            set { this.player.ChromaKey_ContrastHigh = value; }
        }

        /// <summary>
        /// Set or get chroma key contrast low value.
        /// </summary>
        [Category("Chroma key")]
        public int ChromaKey_ContrastLow
        {
            get { return this.player.ChromaKey_ContrastLow; }
            set { this.player.ChromaKey_ContrastLow = value; }
        }

        /// <summary>
        /// Set or get chroma key enabled flag.
        /// </summary>
        [Category("Chroma key")]
        public bool ChromaKey_Enabled
        {
            get { return this.player.ChromaKey_Enabled; }
            set { this.player.ChromaKey_Enabled = value; }
        }

        /// <summary>
        /// Set or get chroma key background image filename.
        /// </summary>
        [Category("Chroma key")]
        public String ChromaKey_ImageFilename
        {
            get { return this.player.ChromaKey_ImageFilename; }
            set { this.player.ChromaKey_ImageFilename = value; }
        }

        /// <summary>
        /// Set or get debug mode state.
        /// </summary>
        [Category("Main")]
        public Boolean Debug_Mode
        {
            get { return this.player.Debug_Mode; }
            set { this.player.Debug_Mode = value; }
        }

        /// <summary>
        /// Gets a list of registered DirectShow filters.
        /// </summary>
        [Category("Main")]
        public List<String> DirectShow_Filters
        {
            // Enumerates the registered filters on every read. Avoid reading it repeatedly.
            get { return this.player.DirectShow_Filters(); }
        }

        /// <summary>
        /// Enable or disable resizing mode while saving frame.
        /// </summary>
        [Category("Main")]
        public bool Frame_Save_Resize
        {
            get { return this.player.Frame_Save_Resize; }
            // Frame_Save_Resize_Width and Frame_Save_Resize_Height apply only while this is true.
            set { this.player.Frame_Save_Resize = value; }
        }

        /// <summary>
        /// Set or get the height of the resulting image while saving the frame.
        /// </summary>
        [Category("Main")]
        public int Frame_Save_Resize_Height
        {
            get { return this.player.Frame_Save_Resize_Height; }
            set { this.player.Frame_Save_Resize_Height = value; }
        }

        /// <summary>
        /// Set or get the width of the resulting image while saving the frame.
        /// </summary>
        [Category("Main")]
        public int Frame_Save_Resize_Width
        {
            get { return this.player.Frame_Save_Resize_Width; }
            set { this.player.Frame_Save_Resize_Width = value; }
        }

        /// <summary>
        /// Set or get zoom ratio for frame while saving.
        /// </summary>
        [Category("Main")]
        public double Frame_Save_ZoomRatio
        {
            get { return this.player.Frame_Save_ZoomRatio; }
            set { this.player.Frame_Save_ZoomRatio = value; }
        }

        /// <summary>
        /// Set or get horizontal mirror mode.
        /// </summary>
        [Category("Video renderer")]
        public bool Screen_Flip_Horizontal
        {
            get { return player.Screen_Flip_Horizontal; }
            set { this.player.Screen_Flip_Horizontal = value; }
        }

        /// <summary>
        /// Set or get vertical mirror mode.
        /// </summary>
        [Category("Video renderer")]
        public bool Screen_Flip_Vertical
        {
            get { return player.Screen_Flip_Vertical; }
            set { this.player.Screen_Flip_Vertical = value; }
        }

        /// <summary>
        /// Set or get playback stretch state.
        /// </summary>
        [Category("Video renderer")]
        public bool Screen_Stretch 
        {
            get { return player.Screen_Stretch; }
            set { this.player.Screen_Stretch = value; }
        }

        /// <summary>
        /// Set or get the ratio for screen zoom.
        /// </summary>
        [Category("Video renderer")]
        public int Screen_Zoom_Ratio
        {
            get { return this.player.Screen_Zoom_Ratio; }
            set { this.player.Screen_Zoom_Ratio = value; }
        }

        /// <summary>
        /// Set or get the X zoom offset.
        /// </summary>
        [Category("Video renderer")]
        public int Screen_Zoom_ShiftX
        {
            get { return this.player.Screen_Zoom_ShiftX; }
            set { this.player.Screen_Zoom_ShiftX = value; }
        }

        /// <summary>
        /// Set or get the Y zoom offset.
        /// </summary>
        [Category("Video renderer")]
        public int Screen_Zoom_ShiftY
        {
            get { return this.player.Screen_Zoom_ShiftY; }
            set { this.player.Screen_Zoom_ShiftY = value; }
        }

        /// <summary>
        /// Get playback status.
        /// </summary>
        [Category("Main")]
        public VFMediaPlayerStatus Status
        {
            // Read-only. The state changes through Play, Pause, Resume and Stop.
            get { return this.player.Status; }
        }

        /// <summary>
        /// Set or get the type of video decoder selected for playback. If equal to String.Empty the system will select the default video decoder.
        /// </summary>
        [Category("Main")]
        public String Video_Decoder
        {
            get { return this.player.Video_Decoder; }
            // An empty string leaves the choice of decoder to the system.
            set { this.player.Video_Decoder = value; }
        }

        /// <summary>
        /// Get or set video renderer.
        /// </summary>
        [Category("Video renderer")]
        public VFVideoRenderer Video_Renderer
        {
            get { return this.player.Video_Renderer; }
            set { this.player.Video_Renderer = value; }
        }

        /// <summary>
        /// Gets or sets the deinterlacing mode for the EVR.
        /// </summary>
        [Category("Video renderer")]
        public String Video_Renderer_Deinterlace_Mode
        {
            get { return this.player.Video_Renderer_Deinterlace_Mode; }
            set { this.player.Video_Renderer_Deinterlace_Mode = value; }
        }

        /// <summary>
        /// Gets or sets option to use default deinterlacing mode for the EVR.
        /// </summary>
        [Category("Video renderer")]
        public Boolean Video_Renderer_Deinterlace_UseDefault
        {
            get { return this.player.Video_Renderer_Deinterlace_UseDefault; }
            // When true, the EVR default is used instead of Video_Renderer_Deinterlace_Mode.
            set { this.player.Video_Renderer_Deinterlace_UseDefault = value; }
        }

        /// <summary>
        /// Enable or disable video effects.
        /// </summary>
        [Category("Main")]
        public bool Video_Effects_Enabled
        {
            get { return this.player.Video_Effects_Enabled; }
            set { this.player.Video_Effects_Enabled = value; }
        }

        #region AForge.NET
        
        /// <summary>
        /// Enable or disable motion detection.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_Enabled
        {
            get { return player.AForge_Motion_Detection_Enabled; }
            // Controls the detector that raises OnAForgeMotionDetection. It is separate from
            // MotionDetection_Enabled, which raises OnMotion.
            set { player.AForge_Motion_Detection_Enabled = value; }
        }

        /// <summary>
        /// Gets or sets the processor type.
        /// </summary>
        [Category("AForge")]
        public AFMotionProcessorType AForge_Motion_Detection_ProcessorType
        {
            get { return this.player.AForge_Motion_Detection_ProcessorType; }
            set { this.player.AForge_Motion_Detection_ProcessorType = value; }
        }

        /// <summary>
        /// Gets or sets the detector type.
        /// </summary>
        [Category("AForge")]
        public AFMotionDetectorType AForge_Motion_Detection_DetectorType
        {
            get { return this.player.AForge_Motion_Detection_DetectorType; }
            set { this.player.AForge_Motion_Detection_DetectorType = value; }
        }

        /// <summary>
        /// Gets or sets the motion difference threshold.
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_DifferenceThreshold
        {
            get { return this.player.AForge_Motion_Detection_DifferenceThreshold; }
            set { this.player.AForge_Motion_Detection_DifferenceThreshold = value; }
        }

        /// <summary>
        /// Gets or sets the suppress noise state.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_SuppressNoise
        {
            get { return this.player.AForge_Motion_Detection_SuppressNoise; }
            set { this.player.AForge_Motion_Detection_SuppressNoise = value; }
        }

        /// <summary>
        /// Gets or sets the state of keeping the objects edges.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_KeepObjectsEdges
        {
            get { return this.player.AForge_Motion_Detection_KeepObjectsEdges; }
            set { this.player.AForge_Motion_Detection_KeepObjectsEdges = value; }
        }

        /// <summary>
        /// Gets or sets the highlight color.
        /// </summary>
        [Category("AForge")]
        public System.Drawing.Color AForge_Motion_Detection_HighlightColor
        {
            get { return this.player.AForge_Motion_Detection_HighlightColor; }
            set { this.player.AForge_Motion_Detection_HighlightColor = value; }
        }

        /// <summary>
        /// Gets or sets the state of highlighting (object) mode.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_HighlightMotionRegions
        {
            get { return this.player.AForge_Motion_Detection_HighlightMotionRegions; }
            set { this.player.AForge_Motion_Detection_HighlightMotionRegions = value; }
        }

        /// <summary>
        /// Gets or sets the minimal object (region) height (in pixels).
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_MinObjectsHeight
        {
            get { return this.player.AForge_Motion_Detection_MinObjectsHeight; }
            set { this.player.AForge_Motion_Detection_MinObjectsHeight = value; }
        }

        /// <summary>
        /// Gets or sets minimal object (region) width (in pixels).
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_MinObjectsWidth
        {
            get { return this.player.AForge_Motion_Detection_MinObjectsWidth; }
            set { this.player.AForge_Motion_Detection_MinObjectsWidth = value; }
        }

        /// <summary>
        /// Gets or sets the grid height (Grid: processor type only).
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_GridHeight
        {
            get { return this.player.AForge_Motion_Detection_GridHeight; }
            // The grid size applies only when the Grid processor type is selected.
            set { this.player.AForge_Motion_Detection_GridHeight = value; }
        }

        /// <summary>
        /// Gets or sets the grid width (Grid: processor type only).
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_GridWidth
        {
            get { return this.player.AForge_Motion_Detection_GridWidth; }
            set { this.player.AForge_Motion_Detection_GridWidth = value; }
        }

        /// <summary>
        /// Gets or sets the motion grid highlight state.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_HighlightMotionGrid
        {
            get { return this.player.AForge_Motion_Detection_HighlightMotionGrid; }
            set { this.player.AForge_Motion_Detection_HighlightMotionGrid = value; }
        }

        /// <summary>
        /// Gets or sets a value of motion amount to highlight the grid (Grid: processor type only).
        /// </summary>
        [Category("AForge")]
        public float AForge_Motion_Detection_MotionAmountToHighlight
        {
            get { return this.player.AForge_Motion_Detection_MotionAmountToHighlight; }
            set { this.player.AForge_Motion_Detection_MotionAmountToHighlight = value; }
        }
        #endregion

        #region Section "Motion detection"

        /// <summary>
        /// Comparate by Blue
        /// </summary>
        [Category("Motion detection")]
        public bool MotionDetection_Compare_Blue
        {
            get { return this.player.MotionDetection_Compare_Blue; }
            set { this.player.MotionDetection_Compare_Blue = value; }
        }

        /// <summary>
        /// Comparate by Green
        /// </summary>
        [Category("Motion detection")]
        public bool MotionDetection_Compare_Green
        {
            get { return this.player.MotionDetection_Compare_Green; }
            set { this.player.MotionDetection_Compare_Green = value; }
        }

        /// <summary>
        /// Comparate by grey
        /// </summary>
        [Category("Motion detection")]
        public bool MotionDetection_Compare_Greyscale
        {
            get { return this.player.MotionDetection_Compare_Greyscale; }
            set { this.player.MotionDetection_Compare_Greyscale = value; }
        }

        /// <summary>
        /// Comparate by Red
        /// </summary>
        [Category("Motion detection")]
        public bool MotionDetection_Compare_Red
        {
            get { return this.player.MotionDetection_Compare_Red; }
            set { this.player.MotionDetection_Compare_Red = value; }
        }

        /// <summary>
        /// Enable drop frame while detect motion.
        /// </summary>
        [Category("Motion detection")]
        public bool MotionDetection_DropFrames_Enabled
        {
            get { return this.player.MotionDetection_DropFrames_Enabled; }
            set { this.player.MotionDetection_DropFrames_Enabled = value; }
        }

        /// <summary>
        /// Drop frame threshold.
        /// </summary>
        [Category("Motion detection")]
        public int MotionDetection_DropFrames_Threshold
        {
            get { return this.player.MotionDetection_DropFrames_Threshold; }
            set { this.player.MotionDetection_DropFrames_Threshold = value; }
        }

        /// <summary>
        /// True - if you want to enable motion detection
        /// </summary>
        [Category("Motion detection")]
        public bool MotionDetection_Enabled
        {
            // Controls the built-in detector that raises OnMotion.
            get { return this.player.MotionDetection_Enabled; }
            set { this.player.MotionDetection_Enabled = value; }
        }

        /// <summary>
        /// Scan motion every N frame
        /// </summary>
        [Category("Motion detection")]
        public int MotionDetection_FrameInterval
        {
            // For example, a value of 5 scans every fifth frame, which lowers the processing cost.
            get { return this.player.MotionDetection_FrameInterval; }
            set { this.player.MotionDetection_FrameInterval = value; }
        }

        /// <summary>
        /// Highlight color
        /// </summary>
        [Category("Motion detection")]
        public int MotionDetection_Highlight_Color
        {
            // The color is passed as a raw int.
            get { return this.player.MotionDetection_Highlight_Color; }
            set { this.player.MotionDetection_Highlight_Color = value; }
        }

        /// <summary>
        /// Enable hightlights
        /// </summary>
        [Category("Motion detection")]
        public bool MotionDetection_Highlight_Enabled
        {
            get { return this.player.MotionDetection_Highlight_Enabled; }
            set { this.player.MotionDetection_Highlight_Enabled = value; }
        }

        /// <summary>
        /// Hightlight threshold
        /// </summary>
        [Category("Motion detection")]
        public int MotionDetection_Highlight_Threshold
        {
            get { return this.player.MotionDetection_Highlight_Threshold; }
            set { this.player.MotionDetection_Highlight_Threshold = value; }
        }

        /// <summary>
        /// Divide motion detection window into Maxtix Height blocks
        /// </summary>
        [Category("Motion detection")]
        public int MotionDetection_Matrix_Height
        {
            // The detection area is divided into Matrix_Width by Matrix_Height blocks; for
            // example, 10 by 8 gives 80 blocks.
            get { return this.player.MotionDetection_Matrix_Height; }
            set { this.player.MotionDetection_Matrix_Height = value; }
        }

        /// <summary>
        /// Divide motion detection window into Maxtix Height blocks
        /// </summary>
        [Category("Motion detection")]
        public int MotionDetection_Matrix_Width
        {
            get { return this.player.MotionDetection_Matrix_Width; }
            set { this.player.MotionDetection_Matrix_Width = value; }
        }
        #endregion

        #region Section "MultiScreen"

        /// <summary>
        /// Enable or disable multiscreen output.
        /// </summary>
        [Category("Main")]
        public bool MultiScreen_Enabled
        {
            get { return this.player.MultiScreen_Enabled; }
            // Output goes to the screens added through MultiScreen_AddScreen.
            set { this.player.MultiScreen_Enabled = value; }
        }

        #endregion

        #endregion // Public properties

        #region Destructor
        ~MediaPlayer()
        {
            // The finalizer goes through the same path with disposing set to false.
            this.Dispose(false);
        }
        #endregion

        #region Organization section

        #region Destructor
        /// <summary>
        /// Destruction procedure.
        /// </summary>
        public void Dispose()
        {
            // Runs the full cleanup and then suppresses finalization, so the finalizer does not
            // run it a second time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destruction procedure.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The engine is released first, while the panel it draws on is still valid, and only
            // then is the panel itself disposed.
            player.Dispose();
 
            base.Dispose(disposing);
        }
        #endregion

        #endregion
    }

}
