using System;

#pragma warning disable 1591

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Sets the reverb audio effect settings. This effect is an emulation of I3DL2 property sets and contains
        /// many properties that provide I3DL2 behavior (DirectSound effect only).
        /// </summary>
        /// <param name="streamIndex">Audio stream index to apply the effect to, or -1 to apply it to all audio streams.</param>
        /// <param name="id">Audio effect id.</param>
        /// <param name="decayHFRatio">Ratio of the decay time at high frequencies to the decay time at low frequencies. This value must be 0.1 through 2.0.</param>
        /// <param name="decayTime">Decay time of the late reverb signal, in seconds. Valid values: 0.1 - 20.0.</param>
        /// <param name="density">Modal density in the late reverberation decay, in percent. Valid values: 0.0 - 100.0.</param>
        /// <param name="diffusion">Echo density in the late reverberation decay, in percent. Valid values: 0.0 - 100.0.</param>
        /// <param name="HFReference">Reference high frequency, in hertz. Valid values: 20.0 - 20000.0.</param>
        /// <param name="preset">Reverberation preset.</param>
        /// <param name="quality">Quality of the reverberation processing.</param>
        /// <param name="reflections">Early reflections level, in millibels (mB), relative to room effect. Valid values: -10000 - 1000.</param>
        /// <param name="reflectionsDelay">Delay time of the first reflection relative to the direct path, in seconds. Valid values: 0.0 - 0.3.</param>
        /// <param name="reverb">Late reverberation level, in millibels (mB), relative to room effect. Valid values: -10000 - 2000.</param>
        /// <param name="reverbDelay">Time limit between the early reflections and the late reverberation relative to the time of the first reflection, in seconds.</param>
        /// <param name="room">Room effect level, in millibels (mB). Valid values: -10000 - 0.</param>
        /// <param name="roomHF">Relative room effect level at high frequencies, in millibels (mB). Valid values: -10000 - 0.</param>
        /// <param name="roomRollOffFactor">Roll-off factor for room effect. Valid values: 0.0 - 10.0.</param>

        public void Audio_Effects_DS_Reverb(int streamIndex, int id, float decayHFRatio, float decayTime, float density, float diffusion,
            float HFReference, string preset, int quality, int reflections, float reflectionsDelay, int reverb, float reverbDelay, int room,
            int roomHF, float roomRollOffFactor)
        {
            // Any exception ends the whole call silently. Streams handled before the failure keep
            // the new settings, and later streams are left unchanged.
            try
            {
                // Position in this array is the stream index, so index 2 selects audioEffects2.
                // Only 0 through 7 reach a slot, and any other value except -1 matches nothing, so
                // the call changes nothing.
                var streams = new[]
                {
                    this.audioEffects0,
                    this.audioEffects1,
                    this.audioEffects2,
                    this.audioEffects3,
                    this.audioEffects4,
                    this.audioEffects5,
                    this.audioEffects6,
                    this.audioEffects7
                };

                for (int i = 0; i < streams.Length; i++)
                {
                    // -1 applies the settings to every stream. Any other value matches at most one
                    // position.
                    if (streamIndex != -1 && streamIndex != i)
                    {
                        continue;
                    }

                    var effects = streams[i];
                    // An id past this stream's filter count skips only this stream, and the loop
                    // goes on to the rest. For example, with 3 filters, id 3 is skipped.
                    if (id >= effects.Filters_Count())
                    {
                        continue;
                    }

                    var filter = effects.Filters_Get(id);
                    // Values are stored as given, with no range check here, so callers must keep
                    // to the ranges in the parameter docs.
                    filter.DS_Reverb_DecayHFRatio = decayHFRatio;
                    filter.DS_Reverb_DecayTime = decayTime;
                    filter.DS_Reverb_Density = density;
                    filter.DS_Reverb_Diffusion = diffusion;
                    filter.DS_Reverb_HFReference = HFReference;
                    filter.DS_Reverb_Preset = preset;
                    filter.DS_Reverb_Quality = quality;
                    filter.DS_Reverb_Reflections = reflections;
                    filter.DS_Reverb_ReflectionsDelay = reflectionsDelay;
                    filter.DS_Reverb_Reverb = reverb;
                    filter.DS_Reverb_ReverbDelay = reverbDelay;
                    filter.DS_Reverb_Room = room;
                    filter.DS_Reverb_RoomHF = roomHF;
                    filter.DS_Reverb_RoomRolloffFactor = roomRollOffFactor;
                }
            }
            catch
            {
            }
        }
    }
}
