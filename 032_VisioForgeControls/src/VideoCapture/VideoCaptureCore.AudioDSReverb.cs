/*
 * Pushes one set of reverb settings into a DirectSound reverb effect held in one of the capture
 * core's effect chains. The caller picks a chain by stream index (0 to 3, or -1 for all four) and
 * a filter position by id. A local function checks that the filter at that position is exactly a
 * DSI3DL2Reverb and copies every parameter onto it. Missing chains, ids at or past the end of a
 * chain and other filter types are skipped without error, and any exception is logged rather than
 * thrown.
 */
#region

using System.Linq;

using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

#endregion

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Sets the reverb parameters for DirectSound DSI3DL2 reverb
        /// </summary>
        public void Audio_Effects_DS_Reverb(int streamIndex,
            int id,
            float decayHFRatio,
            float decayTime,
            float density,
            float diffusion,
            float HFReference,
            DSI3DL2ReverbPreset preset,
            int quality,
            int reflections,
            float reflectionsDelay,
            int reverb,
            float reverbDelay,
            int room,
            int roomHF,
            float roomRollOffFactor)
        {
            try
            {
                // Apply compares exact runtime types, so a null filter, any other effect and even
                // a subclass of DSI3DL2Reverb are left untouched.
                void Apply(object filter)
                {
                    // reverb
                    if (filter == null || filter.GetType() != typeof(DSI3DL2Reverb))
                    {
                        return;
                    }

                    // The cast cannot give null here because the exact type was checked just
                    // above.
                    DSI3DL2Reverb item = filter as DSI3DL2Reverb;

                    // All fourteen values are written on each call, so a caller changing one
                    // setting must pass the current values of the rest as well.
                    item.DecayHFRatio = decayHFRatio;
                    item.DecayTime = decayTime;
                    item.Density = density;
                    item.Diffusion = diffusion;
                    item.HFReference = HFReference;
                    item.Preset = preset;
                    item.Quality = quality;
                    item.Reflections = reflections;
                    item.ReflectionsDelay = reflectionsDelay;
                    item.Reverb = reverb;
                    item.ReverbDelay = reverbDelay;
                    item.Room = room;
                    item.RoomHF = roomHF;
                    item.RoomRolloffFactor = roomRollOffFactor;
                }

                // Negative indexes other than -1, such as -2, fall through to this return and
                // change nothing.
                if (streamIndex < 0)
                {
                    // With -1 the same id is used in each of the four chains independently; for
                    // example, id 2 updates position 2 of a chain only if that chain has at least
                    // three filters and that position holds a reverb.
                    if (streamIndex == -1)
                    {
                        // all streams
                        if (this.FAudioFX_DS_Play != null && id < this.FAudioFX_DS_Play.Filters.Count)
                        {
                            Apply(this.FAudioFX_DS_Play.Filters[id]);
                        }

                        if (this.FAudioFX_DS_Rec != null && id < this.FAudioFX_DS_Rec.Filters.Count)
                        {
                            Apply(this.FAudioFX_DS_Rec.Filters[id]);
                        }

                        if (this.FAudioFX_DS != null && id < this.FAudioFX_DS.Filters.Count)
                        {
                            Apply(this.FAudioFX_DS.Filters[id]);
                        }

                        if (this.FVideoEffects_DS != null && id < this.FVideoEffects_DS.Filters.Count)
                        {
                            Apply(this.FVideoEffects_DS.Filters[id]);
                        }
                    }
                    return;
                }
                switch (streamIndex)
                {
                    // Index 0 selects FAudioFX_DS_Play, 1 FAudioFX_DS_Rec, 2 FAudioFX_DS and 3
                    // FVideoEffects_DS. When the chosen chain is null, break leaves the switch and
                    // the method ends, the same as the return.
                    case 0:
                        if (this.FAudioFX_DS_Play != null)
                        {
                            if (id < this.FAudioFX_DS_Play.Filters.Count)
                            {
                                Apply(this.FAudioFX_DS_Play.Filters[id]);
                            }
                            return;
                        }
                        break;
                    case 1:
                        if (this.FAudioFX_DS_Rec != null)
                        {
                            if (id < this.FAudioFX_DS_Rec.Filters.Count)
                            {
                                Apply(this.FAudioFX_DS_Rec.Filters[id]);
                            }
                            return;
                        }
                        break;
                    case 2:
                        if (this.FAudioFX_DS != null)
                        {
                            if (id < this.FAudioFX_DS.Filters.Count)
                            {
                                Apply(this.FAudioFX_DS.Filters[id]);
                            }
                            return;
                        }
                        break;
                    case 3:
                        if (this.FVideoEffects_DS != null)
                        {
                            if (id < this.FVideoEffects_DS.Filters.Count)
                            {
                                Apply(this.FVideoEffects_DS.Filters[id]);
                            }
                        }
                        break;
                    // Indexes above 3 match no chain and do nothing.
                    default:
                        return;
                }
            }
            catch (System.Exception ex)
            {
                // The error is written only when a logger is set; otherwise the exception is
                // dropped and the caller sees no failure.
                this.logger?.Error(ex.Message, ex);
            }
        }
    }
}
