using System.Collections.Generic;
using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9
{
    /// <summary>
    /// Effect data structure
    /// </summary>
    public struct EffectData
    {
        /// <summary>
        /// Effect type
        /// </summary>
        public VFGPUVideoEffectType EffectType;

        /// <summary>
        /// Data
        /// </summary>
        public KeyValuePair<string, object>[] Data;

        /// <summary>
        /// True - enabled, false - otherwise
        /// </summary>
        public bool Enabled;

        /// <summary>
        /// Start time, in msec.
        /// </summary>
        public long StartTime;

        /// <summary>
        /// Stop time, in msec.
        /// </summary>
        public long StopTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="EffectData"/> struct.
        /// </summary>
        /// <param name="effectType">Effect type</param>
        /// <param name="data">Data</param>
        /// <param name="enabled">True - enabled, false - otherwise</param>
        /// <param name="startTime">Start time, in msec.</param>
        /// <param name="stopTime">Stop time, in msec.</param>
        public EffectData(VFGPUVideoEffectType effectType, KeyValuePair<string, object>[] data, bool enabled, long startTime, long stopTime)
        {
            EffectType = effectType;
            // The array is stored by reference, not copied, so later changes to the caller's array
            // show up here, and copies of this struct share the same array. A null array is
            // accepted as is.
            Data = data;
            Enabled = enabled;
            // Neither time is checked, so a start time after the stop time, or a negative value,
            // is kept unchanged.
            StartTime = startTime;
            StopTime = stopTime;
        }
    }
}
