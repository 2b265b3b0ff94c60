using System;
using System.Collections.Generic;

using VisioForge.Types;

using ZXing;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Reads barcodes from RGB24 video frames (ZXing.Net) and raises <see cref="OnBarcode"/> for
    /// each code found.
    /// </summary>
    public partial class BarcodeReaderVF
    {
        private BarcodeReaderGeneric _reader;

        private VFBarcodeType _readerType;

        public bool Enabled { get; set; }

        /// <summary>
        /// The kind of code looked for; Auto looks for every kind ZXing reads.
        /// </summary>
        public VFBarcodeType BarcodeType { get; set; }

        /// <summary>
        /// A buffer a caller may keep a frame copy in between calls.
        /// </summary>
        public byte[] TempBufferRGB24 { get; set; }

        public event EventHandler<BarcodeEventArgs> OnBarcode;

        /// <summary>
        /// Looks for codes in one frame: packed BGR, 3 bytes a pixel, rows without padding.
        /// </summary>
        public void Process(byte[] frame, int width, int height)
        {
            if (!Enabled || frame == null || width <= 0 || height <= 0 || frame.Length < width * height * 3)
            {
                return;
            }

            if (_reader == null || _readerType != BarcodeType)
            {
                _readerType = BarcodeType;
                _reader = new BarcodeReaderGeneric { AutoRotate = true };
                _reader.Options.TryHarder = true;
                _reader.Options.PossibleFormats = GetFormats(BarcodeType);
            }

            var results = _reader.DecodeMultiple(new RGBLuminanceSource(frame, width, height, RGBLuminanceSource.BitmapFormat.BGR24));
            if (results == null)
            {
                return;
            }

            foreach (var result in results)
            {
                OnBarcode?.Invoke(this, new BarcodeEventArgs(result.Text, result.BarcodeFormat.ToString()));
            }
        }

        /// <summary>
        /// The ZXing format of the same name (case and underscores aside); null, all formats, for
        /// Auto or a name ZXing lacks.
        /// </summary>
        private static IList<BarcodeFormat> GetFormats(VFBarcodeType type)
        {
            string name = type.ToString().Replace("_", string.Empty);
            foreach (BarcodeFormat format in Enum.GetValues(typeof(BarcodeFormat)))
            {
                if (string.Equals(format.ToString().Replace("_", string.Empty), name, StringComparison.OrdinalIgnoreCase))
                {
                    return new List<BarcodeFormat> { format };
                }
            }

            return null;
        }
    }
}
