namespace VisioForge.MediaFramework.Classes
{
    using System.Runtime.InteropServices;

    using DirectShowLib;

    public partial class DSResize
    {
        /// <summary>Whether the resize filter's input is connected to the stream it resizes.</summary>
        public bool Connected
        {
            get
            {
                if (this.Filter == null || !this.GetIn(out IPin input) || input == null)
                {
                    return false;
                }

                bool connected = input.ConnectedTo(out IPin upstream) == 0 && upstream != null;
                if (upstream != null)
                {
                    Marshal.ReleaseComObject(upstream);
                }

                Marshal.ReleaseComObject(input);
                return connected;
            }
        }
    }
}
