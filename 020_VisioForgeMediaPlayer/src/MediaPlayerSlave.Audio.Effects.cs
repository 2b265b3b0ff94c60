/*
 * Routes audio effect settings (pitch scale, pitch shift, current channel, 3D sound volume and
 * tempo) to effect filters held by up to four audio-stream effect objects, dsAudioEffects1 to
 * dsAudioEffects4. Each public method first calls AppFeatures.FeatureGate.eWgirByVv with its own
 * number and may return without any change. It then picks its targets from streamIndex: -1 targets
 * all four objects, and 0 to 3 target one object if the index is below FAudioStreamsCount. A
 * private static helper for each setting writes the value onto the filter chosen by id, skipping
 * any object whose Filters_Count is not above id.
 */
namespace VisioForge.MediaPlayer
{
    using System;

    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides the slave video player capabilities.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Audios the effects pitch scale.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="id">The id.</param>
        /// <param name="fftSize">Size of the FFT.</param>
        /// <param name="pitch">The pitch.</param>
        /// <param name="quality">The quality.</param>
        /// <param name="separate">if set to <c>true</c> [separate].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_PitchScale(int streamIndex, int id, VFFFTSize fftSize, int pitch, byte quality, bool separate)
        {
            // A false result from this check ends the call before any filter is touched.
            if (!AppFeatures.FeatureGate.eWgirByVv(104))
            {
                return;
            }

            // Exceptions from the updates below land in the empty catch, so the caller gets no
            // signal. With -1, objects updated before the throw keep the new values and later ones
            // do not.
            try
            {
                // With -1, all four objects are visited whatever FAudioStreamsCount is, and each
                // helper still skips an object that has no filter at id.
                if (streamIndex == -1)
                {
                    ApplyPitchScale(dsAudioEffects1, id, fftSize, pitch, quality, separate);
                    ApplyPitchScale(dsAudioEffects2, id, fftSize, pitch, quality, separate);
                    ApplyPitchScale(dsAudioEffects3, id, fftSize, pitch, quality, separate);
                    ApplyPitchScale(dsAudioEffects4, id, fftSize, pitch, quality, separate);
                }
                else if (streamIndex < FAudioStreamsCount)
                {
                    // Only 0 to 3 have cases. An index such as 5 under a larger
                    // FAudioStreamsCount, or a negative index other than -1 such as -2, passes the
                    // check above but matches no case and changes nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            ApplyPitchScale(dsAudioEffects1, id, fftSize, pitch, quality, separate);
                            break;
                        case 1:
                            ApplyPitchScale(dsAudioEffects2, id, fftSize, pitch, quality, separate);
                            break;
                        case 2:
                            ApplyPitchScale(dsAudioEffects3, id, fftSize, pitch, quality, separate);
                            break;
                        case 3:
                            ApplyPitchScale(dsAudioEffects4, id, fftSize, pitch, quality, separate);
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Audios the effects pitch shift.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="id">The id.</param>
        /// <param name="pitch">The pitch.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_PitchShift(int streamIndex, int id, int pitch)
        {
            // A false result from this check returns before any pitch-shift value is written.
            if (!AppFeatures.FeatureGate.eWgirByVv(108))
            {
                return;
            }

            try
            {
                // Same routing as pitch scale: -1 visits all four objects, and the helper's id
                // check guards each one.
                if (streamIndex == -1)
                {
                    ApplyPitchShift(dsAudioEffects1, id, pitch);
                    ApplyPitchShift(dsAudioEffects2, id, pitch);
                    ApplyPitchShift(dsAudioEffects3, id, pitch);
                    ApplyPitchShift(dsAudioEffects4, id, pitch);
                }
                else if (streamIndex < FAudioStreamsCount)
                {
                    // Indexes outside 0 to 3 that pass the count check fall through the switch
                    // with no effect.
                    switch (streamIndex)
                    {
                        case 0:
                            ApplyPitchShift(dsAudioEffects1, id, pitch);
                            break;
                        case 1:
                            ApplyPitchShift(dsAudioEffects2, id, pitch);
                            break;
                        case 2:
                            ApplyPitchShift(dsAudioEffects3, id, pitch);
                            break;
                        case 3:
                            ApplyPitchShift(dsAudioEffects4, id, pitch);
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Audio the effects set current channel.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="id">The id.</param>
        /// <param name="channel">The channel.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_SetCurrentChannel(int streamIndex, int id, byte channel)
        {
            if (AppFeatures.FeatureGate.eWgirByVv(112))
            {
                return;
            }

            try
            {
                // -1 sets the channel on filter id in every object that has that many filters.
                if (streamIndex == -1)
                {
                    ApplyChannel(dsAudioEffects1, id, channel);
                    ApplyChannel(dsAudioEffects2, id, channel);
                    ApplyChannel(dsAudioEffects3, id, channel);
                    ApplyChannel(dsAudioEffects4, id, channel);
                }
                else if (streamIndex < FAudioStreamsCount)
                {
                    // Only indexes 0 to 3 reach an object; any other accepted index leaves all
                    // channels unchanged.
                    switch (streamIndex)
                    {
                        case 0:
                            ApplyChannel(dsAudioEffects1, id, channel);
                            break;
                        case 1:
                            ApplyChannel(dsAudioEffects2, id, channel);
                            break;
                        case 2:
                            ApplyChannel(dsAudioEffects3, id, channel);
                            break;
                        case 3:
                            ApplyChannel(dsAudioEffects4, id, channel);
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Audios the effects sound3 D.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="id">The id.</param>
        /// <param name="volume">The volume.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Sound3D(int streamIndex, int id, int volume)
        {
            // A false result from this check returns before any 3D volume is written.
            if (!AppFeatures.FeatureGate.eWgirByVv(116))
            {
                return;
            }

            try
            {
                // -1 writes the same volume to filter id in all four objects.
                if (streamIndex == -1)
                {
                    ApplySound3DVolume(dsAudioEffects1, id, volume);
                    ApplySound3DVolume(dsAudioEffects2, id, volume);
                    ApplySound3DVolume(dsAudioEffects3, id, volume);
                    ApplySound3DVolume(dsAudioEffects4, id, volume);
                }
                else if (streamIndex < FAudioStreamsCount)
                {
                    // The switch maps 0 to 3 onto dsAudioEffects1 to dsAudioEffects4; other
                    // accepted indexes do nothing.
                    switch (streamIndex)
                    {
                        case 0:
                            ApplySound3DVolume(dsAudioEffects1, id, volume);
                            break;
                        case 1:
                            ApplySound3DVolume(dsAudioEffects2, id, volume);
                            break;
                        case 2:
                            ApplySound3DVolume(dsAudioEffects3, id, volume);
                            break;
                        case 3:
                            ApplySound3DVolume(dsAudioEffects4, id, volume);
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Audios the effects tempo.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="id">The id.</param>
        /// <param name="tempo">The tempo.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Tempo(int streamIndex, int id, int tempo)
        {
            if (AppFeatures.FeatureGate.eWgirByVv(120))
            {
                return;
            }

            try
            {
                // -1 writes the same tempo to filter id in all four objects.
                if (streamIndex == -1)
                {
                    ApplyTempo(dsAudioEffects1, id, tempo);
                    ApplyTempo(dsAudioEffects2, id, tempo);
                    ApplyTempo(dsAudioEffects3, id, tempo);
                    ApplyTempo(dsAudioEffects4, id, tempo);
                }
                else if (streamIndex < FAudioStreamsCount)
                {
                    // Indexes that pass the count check but are outside 0 to 3 match no case and
                    // change no tempo.
                    switch (streamIndex)
                    {
                        case 0:
                            ApplyTempo(dsAudioEffects1, id, tempo);
                            break;
                        case 1:
                            ApplyTempo(dsAudioEffects2, id, tempo);
                            break;
                        case 2:
                            ApplyTempo(dsAudioEffects3, id, tempo);
                            break;
                        case 3:
                            ApplyTempo(dsAudioEffects4, id, tempo);
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes all four pitch-scale properties onto one filter. The bound check means that with
        /// an object reporting 2 filters, id 1 is updated, while id 2 is skipped without calling
        /// Filters_Get.
        /// </summary>
        private static void ApplyPitchScale(DSAudioEffects effects, int id, VFFFTSize fftSize, int pitch, byte quality, bool separate)
        {
            if (id < effects.Filters_Count())
            {
                var filter = effects.Filters_Get(id);
                // fftSize is passed through by cast to the effect library's FFT-size type, with no
                // range check here.
                filter.PitchScale_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                filter.PitchScale_Pitch = pitch;
                filter.PitchScale_Quality = quality;
                // The four properties are set one after another on the same filter object returned
                // by Filters_Get.
                filter.PitchScale_Separate = separate;
            }
        }

        /// <summary>
        /// Sets only the pitch-shift amount on filter id, under the same bound check used by every
        /// helper here.
        /// </summary>
        private static void ApplyPitchShift(DSAudioEffects effects, int id, int pitch)
        {
            if (id < effects.Filters_Count())
            {
                effects.Filters_Get(id).PitchShift_Pitch = pitch;
            }
        }

        /// <summary>
        /// Sets the channel byte on filter id. Objects with too few filters are skipped silently.
        /// </summary>
        private static void ApplyChannel(DSAudioEffects effects, int id, byte channel)
        {
            if (id < effects.Filters_Count())
            {
                effects.Filters_Get(id).Channel = channel;
            }
        }

        /// <summary>
        /// Writes the 3D sound volume to filter id if the object has a filter at that index.
        /// </summary>
        private static void ApplySound3DVolume(DSAudioEffects effects, int id, int volume)
        {
            if (id < effects.Filters_Count())
            {
                effects.Filters_Get(id).Sound3D_Volume = volume;
            }
        }

        /// <summary>
        /// Writes the tempo value to filter id if the object has a filter at that index; otherwise
        /// nothing changes for that object.
        /// </summary>
        private static void ApplyTempo(DSAudioEffects effects, int id, int tempo)
        {
            if (id < effects.Filters_Count())
            {
                effects.Filters_Get(id).Tempo_Tempo = tempo;
            }
        }
    }
}
