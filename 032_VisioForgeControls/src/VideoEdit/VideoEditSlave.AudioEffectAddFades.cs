/*
 * Adds time-bounded audio filters to a fixed set of eight audio effect chains held by
 * VideoEditSlave, and sets fade volumes on those filters. Both methods gather the same eight
 * fields into an array and act on one chain, or on every chain when the stream index is -1.
 * Audio_Effects_Fades addresses a filter by its position in a chain's filter list, so that filter
 * must already be there, for example added by Audio_Effects_Add.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    /// <summary>
    /// Represents the Video Edit Slave class. This class cannot be inherited.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Methods

        #region Public

        #region Audio effects

        /// <summary>
        /// Adds audio effect.
        /// </summary>
        /// <param name="streamIndex">Stream index, or -1 for all streams.</param>
        /// <param name="filterType">Audio filter type.</param>
        /// <param name="enabled">Enabled?</param>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        public void Audio_Effects_Add(int streamIndex, VFAudioEffectType filterType, bool enabled, int startTime, int stopTime)
        {
            // Index 0 is Bv9JHJlWTR and indexes 1 to 7 are audioStreamEffects1 to
            // audioStreamEffects7, so valid stream indexes run from 0 to 7.
            DSAudioEffects[] streams = { Bv9JHJlWTR, audioStreamEffects1, audioStreamEffects2, audioStreamEffects3, audioStreamEffects4, audioStreamEffects5, audioStreamEffects6, audioStreamEffects7 };

            if (streamIndex == -1)
            {
                foreach (DSAudioEffects effects in streams)
                {
                    VFDSPFilter dsao = new VFDSPFilter();
                    // The value is shifted by one when converted, so a filterType whose underlying
                    // value is 0 becomes DCFilterType value 1.
                    dsao.FilterType = (DCFilterType)filterType + 1;
                    dsao.EnabledDefault = enabled;
                    dsao.StartTime = startTime;
                    dsao.StopTime = stopTime;

                    effects.Filters_Add(dsao);
                    // Passes the last index in the chain, Filters_Count() - 1, with the same times
                    // already stored on the filter object.
                    effects.Filters_SetTime(effects.Filters_Count() - 1, startTime, stopTime);
                }

                return;
            }

            // Any other negative index, or an index of 8 or more, adds nothing and reports
            // nothing.
            if (streamIndex < 0 || streamIndex >= streams.Length)
            {
                return;
            }

            VFDSPFilter dspFilter = new VFDSPFilter();
            dspFilter.FilterType = (DCFilterType)filterType + 1;
            dspFilter.EnabledDefault = enabled;
            dspFilter.StartTime = startTime;
            dspFilter.StopTime = stopTime;

            DSAudioEffects stream = streams[streamIndex];
            stream.Filters_Add(dspFilter);
            stream.Filters_SetTime(stream.Filters_Count() - 1, startTime, stopTime);
        }

        /// <summary>
        /// Sets the fade parameters for effect.
        /// </summary>
        /// <param name="streamIndex">Stream index, or -1 for all streams.</param>
        /// <param name="id">Effect id.</param>
        /// <param name="startVolume">Start volume.</param>
        /// <param name="stopVolume">End volume.</param>
        /// <param name="separate">Separate fades.</param>
        public void Audio_Effects_Fades(int streamIndex, int id, int startVolume, int stopVolume, bool separate)
        {
            // Any exception thrown below is caught and dropped, so the method returns normally
            // either way.
            try
            {
                DSAudioEffects[] streams = { Bv9JHJlWTR, audioStreamEffects1, audioStreamEffects2, audioStreamEffects3, audioStreamEffects4, audioStreamEffects5, audioStreamEffects6, audioStreamEffects7 };

                if (streamIndex == -1)
                {
                    foreach (DSAudioEffects effects in streams)
                    {
                        // The id is a position within each chain, so chains with too few filters
                        // are skipped; for example, id 2 only affects chains holding at least
                        // three filters.
                        if (id < effects.Filters_Count())
                        {
                            effects.Filters_Get(id).Fades_Separate = separate;
                            effects.Filters_Get(id).Fades_StartVolume = startVolume;
                            effects.Filters_Get(id).Fades_StopVolume = stopVolume;
                        }
                    }

                    return;
                }

                // As in Audio_Effects_Add, an out-of-range stream index changes nothing.
                if (streamIndex < 0 || streamIndex >= streams.Length)
                {
                    return;
                }

                DSAudioEffects stream = streams[streamIndex];
                // If no filter exists at this position, the fade settings are not stored anywhere.
                if (id < stream.Filters_Count())
                {
                    stream.Filters_Get(id).Fades_Separate = separate;
                    stream.Filters_Get(id).Fades_StartVolume = startVolume;
                    stream.Filters_Get(id).Fades_StopVolume = stopVolume;
                }
            }
            catch
            {
                // ignored
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
