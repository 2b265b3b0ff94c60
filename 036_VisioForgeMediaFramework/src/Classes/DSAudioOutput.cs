namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    /// <summary>
    /// Audio renderer chosen by name from its category, with the volume and balance of the graph's
    /// (or the renderer's) basic audio interface.
    /// </summary>
    public partial class DSAudioOutput : DSCatFilter
    {
        private IBasicAudio basicAudio;

        private int volume;

        private int balance;

        public DSAudioOutput()
        {
            this.FilterCategory = DirectShowLib.FilterCategory.AudioRendererCategory;
        }

        public DSAudioOutput(Serilog.ILogger logger)
            : base(logger)
        {
            this.FilterCategory = DirectShowLib.FilterCategory.AudioRendererCategory;
        }

        /// <summary>
        /// The same setting as <see cref="DSCatFilter.FilterCategory"/>.
        /// </summary>
        public Guid Category
        {
            get => this.FilterCategory;
            set => this.FilterCategory = value;
        }

        /// <summary>
        /// Volume in hundredths of a decibel (0 full, -10000 silent); applied at once when the
        /// interface is known.
        /// </summary>
        public int Volume
        {
            get => this.volume;
            set
            {
                this.volume = value;
                this.basicAudio?.put_Volume(value);
            }
        }

        /// <summary>
        /// Balance from -10000 (left) to 10000 (right); applied at once when the interface is known.
        /// </summary>
        public int Balance
        {
            get => this.balance;
            set
            {
                this.balance = value;
                this.basicAudio?.put_Balance(value);
            }
        }

        /// <summary>
        /// Takes the basic audio interface of the graph (or of the renderer); false when neither has
        /// one.
        /// </summary>
        public bool InitBasicAudio(IFilterGraph2 filterGraph)
        {
            this.basicAudio = filterGraph as IBasicAudio ?? this.Filter as IBasicAudio;
            return this.basicAudio != null;
        }

        /// <summary>
        /// The same step as <see cref="InitBasicAudio"/>.
        /// </summary>
        public bool InitIntf(IFilterGraph2 filterGraph) => this.InitBasicAudio(filterGraph);

        public override void Clear(List<IntPtr> dllCache)
        {
            this.basicAudio = null;
            base.Clear(dllCache);
        }
    }
}
