namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.MediaFramework.DSP;

    /// <summary>
    /// The audio effects filter of one audio stream and the effects the player set up for it. The
    /// effects are kept in order; Filters_Fill creates them in the filter and attaches each to its
    /// effect interface there.
    /// </summary>
    public partial class DSAudioEffects : DSBaseFilter
    {
        /// <summary>
        /// CLSID made from the filter's name (the vendor filter is not on this machine).
        /// </summary>
        private static readonly DSFilterInitInfo AudioEffectsFilter = new DSFilterInitInfo(new Guid("4dbf8b71-e639-3caf-9c96-29f08c8ea614"), "VFAudioEffects");

        private readonly List<VFDSPFilter> filters = new List<VFDSPFilter>();

        private IDCDSPFilterInterface intf;

        /// <summary>
        /// Names SetEqualizer_Preset takes (one list, handed out as is).
        /// </summary>
        public List<string> EqualizerPresets { get; } = new List<string>(Enum.GetNames(typeof(EqualizerPreset)));

        /// <summary>
        /// Adds the filter under Name (the filter's own name when none is set); false when it can't be
        /// made here.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            this.Filter = FilterGraphTools.AddFilterFromClsid(filterGraph, AudioEffectsFilter, this.Name);
            return this.Filter != null;
        }

        public bool InitIntf()
        {
            this.intf = this.Filter as IDCDSPFilterInterface;
            return this.intf != null;
        }

        /// <summary>
        /// Creates the kept effects in the filter, in order, and attaches each to its interface.
        /// </summary>
        public void Filters_Fill()
        {
            if (this.intf == null)
            {
                return;
            }

            this.intf.set_RemoveAllFilters();
            for (int i = 0; i < this.filters.Count; i++)
            {
                this.intf.set_AddFilter(i, this.filters[i].FilterType);
                this.intf.get_FilterInterface(i, out object effect);
                this.filters[i].Attach(effect);
            }
        }

        public void Filters_Add(VFDSPFilter filter)
        {
            this.filters.Add(filter);
        }

        public int Filters_Count()
        {
            return this.filters.Count;
        }

        public VFDSPFilter Filters_Get(int index)
        {
            return this.filters[index];
        }

        public void Filters_Clear()
        {
            this.intf?.set_RemoveAllFilters();
            this.filters.Clear();
        }

        public override void Clear(List<IntPtr> dllCache)
        {
            this.intf = null;
            base.Clear(dllCache);
        }
    }
}
