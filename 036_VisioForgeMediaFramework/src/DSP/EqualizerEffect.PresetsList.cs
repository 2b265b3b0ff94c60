namespace VisioForge.MediaFramework.DSP
{
    using System;
    using System.Collections.Generic;

    public partial class EqualizerEffect
    {
        /// <summary>
        /// The names of the presets, in the order of <see cref="EqualizerPreset"/>.
        /// </summary>
        public static List<string> PresetsList()
        {
            return new List<string>(Enum.GetNames(typeof(EqualizerPreset)));
        }
    }
}
