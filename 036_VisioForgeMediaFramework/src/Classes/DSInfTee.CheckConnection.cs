namespace VisioForge.MediaFramework.Classes
{
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using Serilog;

    public partial class DSInfTee
    {
        /// <summary>
        /// Creates the filter wrapper logging to <paramref name="logger"/>.
        /// </summary>
        public DSInfTee(ILogger logger)
            : base(logger)
        {
            this.Name = "Infinite Pin Tee Filter";
        }

        /// <summary>
        /// Gets a value indicating whether the tee's input is connected to a source.
        /// </summary>
        public bool CheckConnection(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null || !this.GetIn(out IPin input) || input == null)
            {
                return false;
            }

            bool connected = input.ConnectedTo(out IPin peer) == 0 && peer != null;
            if (peer != null)
            {
                Marshal.ReleaseComObject(peer);
            }

            Marshal.ReleaseComObject(input);
            return connected;
        }
    }
}
