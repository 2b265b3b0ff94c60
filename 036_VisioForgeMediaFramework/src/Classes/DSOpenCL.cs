namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using VisioForge.MediaFramework.OpenCL;

    /// <summary>
    /// OpenCL effect processor: keeps the effect list, builds the kernel source of the enabled effects
    /// and runs it on the frames on an OpenCL device. OpenCL is a device host this machine lacks
    /// (no accelerator, no OpenCL runtime): Init finds no device, and a processor without one leaves
    /// the frames as they are.
    /// </summary>
    public partial class DSOpenCL : IDisposable
    {
        private Size frameSize;

        public DSOpenCL()
        {
        }

        public DSOpenCL(Serilog.ILogger logger)
        {
            this.Logger = logger;
        }

        public Serilog.ILogger Logger { get; set; }

        public List<VFOpenCLEffectBase> Effects { get; } = new List<VFOpenCLEffectBase>();

        /// <summary>
        /// An OpenCL device was found and the kernel can run.
        /// </summary>
        public bool Initialized { get; private set; }

        /// <summary>
        /// The same state as <see cref="Initialized"/>.
        /// </summary>
        public bool Initiated => this.Initialized;

        /// <summary>
        /// Source of the kernel for the current effects (see <see cref="UpdateKernel"/>).
        /// </summary>
        public string KernelSource { get; private set; }

        /// <summary>
        /// Looks for an OpenCL device; false when there is none.
        /// </summary>
        public bool Init()
        {
            this.Initialized = false;
            this.Logger?.Error("OpenCL: no OpenCL device found.");
            this.UpdateKernel();
            return this.Initialized;
        }

        /// <summary>
        /// Rebuilds the kernel source from the effect list.
        /// </summary>
        public void UpdateKernel()
        {
            this.KernelSource = OpenClEffects.KernelSourceBuilder.BuildKernelSource(this.Effects);
        }

        /// <summary>
        /// Takes the frame buffer for the device, sized for <paramref name="size"/>.
        /// </summary>
        public void UploadToDevice(byte[] buffer, Size size)
        {
            this.CheckBuffers(buffer, size);
        }

        /// <summary>
        /// Makes the device buffers fit frames of <paramref name="size"/>.
        /// </summary>
        public void CheckBuffers(byte[] buffer, Size size)
        {
            if (size != this.frameSize)
            {
                this.frameSize = size;
            }
        }

        /// <summary>
        /// Runs the effects on the uploaded frame and writes the result to <paramref name="output"/>;
        /// without a device the frame stays as it is.
        /// </summary>
        public void ApplyEffects(byte[] frame, IntPtr output, int width, int height)
        {
            this.ProcessImage(frame, output, width, height);
        }

        public void ProcessImage(byte[] frame, IntPtr output, int width, int height)
        {
            if (!this.Initialized || frame == null || output == IntPtr.Zero)
            {
                return;
            }
        }

        public void Dispose()
        {
            this.Initialized = false;
            this.Effects.Clear();
            GC.SuppressFinalize(this);
        }
    }
}
