// Stands in for AForge.NET's base of the image filters that change an image in place (AForge.Imaging.Filters),
// which the capture core applies to its frames.
using System;

namespace AForge.Imaging.Filters
{
    /// <summary>
    /// Base of the filters that change the image they are given.
    /// </summary>
    public abstract class BaseInPlaceFilter
    {
        public void ApplyInPlace(UnmanagedImage image)
        {
            if (image == null)
            {
                throw new ArgumentNullException(nameof(image));
            }

            this.ProcessFilter(image);
        }

        protected abstract void ProcessFilter(UnmanagedImage image);
    }
}
