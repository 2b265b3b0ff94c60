/*
 * Decodes a pointing-direction datagram into a sensor direction, a crosshair point, an orientation
 * flag and an image. Each image goes into a two-slot ring of fixed 64 KiB buffers. Set parses and
 * stores a datagram under a lock on the instance and may raise LiveImageChanged. Get then copies
 * out the latest state under the same lock. Between two Get calls, only the first Set raises the
 * event.
 */
using System;
using System.IO;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class LiveImage : ILiveImage
    {
        public event LiveImageChangedHandler LiveImageChanged;
        /// <summary>
        /// Counts Set calls since the last Get; Get resets it to zero.
        /// </summary>
        private int _PendingCounter;
        private bool _Disposed;
        private class ImageData
        {
            private byte[] _Data;
            /// <summary>
            /// Number of leading bytes of Data that hold the current image; the rest of the
            /// 65536-byte array is stale.
            /// </summary>
            private int _ValidDataSize;
            public byte[] Data
            {
                get { return _Data; }
                set { _Data = value; }
            }
            public int DataSize
            {
                get { return _ValidDataSize; }
                set { _ValidDataSize = value; }
            }
            public ImageData(int p_BufferSize)
            {
                _Data = new Byte[p_BufferSize];
                _ValidDataSize = 0;
            }
        }
        private readonly SensorDirection _Direction;
        private Point _Crosshair;
        private int _Orientation;
        private bool _GetPending;
        private RingBuf<ImageData> _Images;
        private MemoryStream _MemoryStream;
        private const int ImageBufferSize = 65536;

        /// <summary>
        /// Two ring slots with a write timeout of 1 are allocated up front, so Set never allocates
        /// per frame.
        /// </summary>
        public LiveImage()
        {
            InitImageBuffers(2, 1);
            _MemoryStream = new MemoryStream(65536);
            _Direction = new SensorDirection();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The event handler runs inside this lock, so a handler that calls Get on the same thread
        /// re-enters the monitor without blocking.
        /// </summary>
        public void Set(Byte[] p_RawData, int p_Size)
        {
            lock (this)
            {
                Unmarshal(p_RawData, p_Size);
            }
        }
        /// <summary>
        /// The returned buffer is the slot's own array, not a copy, so only its first bufferSize
        /// bytes belong to this image.
        /// </summary>
        public void Get(out SensorDirection direction, out Point crosshair, out VerticalAxisFace orientation, out Byte[] buffer, out int bufferSize)
        {
            lock (this)
            {
                direction = _Direction.Clone();
                crosshair = _Crosshair;
                // Zero maps to Face1; any other value, such as 1 or -1, maps to Face2.
                orientation = _Orientation == 0 ? VerticalAxisFace.Face1 : VerticalAxisFace.Face2;
                ImageData image = _Images.Get();
                buffer = image.Data;
                bufferSize = image.DataSize;
                // Clearing the flag lets the next Set raise LiveImageChanged again.
                _GetPending = false;
                _PendingCounter = 0;
            }
        }
        private void Unmarshal(Byte[] p_Datagram, int p_Size)
        {
            // 38 bytes is the size of the fixed fields read below: four 8-byte doubles plus three
            // 2-byte shorts.
            if (p_Datagram != null && p_Size >= 38 && p_Size <= p_Datagram.Length)
            {
                int index = 0;
                double hz = UnmarshalDouble(p_Datagram, ref index);
                double v = UnmarshalDouble(p_Datagram, ref index);
                double niHz = UnmarshalDouble(p_Datagram, ref index);
                double niV = UnmarshalDouble(p_Datagram, ref index);
                Int16 x = UnmarshalShort(p_Datagram, ref index);
                Int16 y = UnmarshalShort(p_Datagram, ref index);
                Int16 orientation = UnmarshalShort(p_Datagram, ref index);
                // For example, p_Size 1064 gives imageSize 1000.
                int imageSize = p_Size - Definitions.UDP_HEADER_SIZE;
                // The image must fit one 65536-byte slot and lie within the array from offset 64
                // onward.
                if (imageSize < 0 || imageSize > ImageBufferSize || imageSize > p_Datagram.Length - 64)
                    throw new ExceptionInvalidParameter();
                Set(hz, v, niHz, niV, x, y, orientation,
                    p_Datagram, 64, imageSize);
            }
            else throw new ExceptionInvalidParameter();
        }
        /// <summary>
        /// Fields arrive big-endian, so the bytes are reversed on little-endian hosts before
        /// BitConverter reads them; the index advances by 8 for the next field.
        /// </summary>
        private double UnmarshalDouble(Byte[] p_Datagram, ref int p_Index)
        {
            Byte[] double_bytes = new Byte[8];
            Array.Copy(p_Datagram, p_Index, double_bytes, 0, 8);
            if (BitConverter.IsLittleEndian) Array.Reverse(double_bytes);
            p_Index += 8;
            return BitConverter.ToDouble(double_bytes, 0);
        }
        private Int16 UnmarshalShort(Byte[] p_Datagram, ref int p_Index)
        {
            Byte[] int16_bytes = new Byte[2];
            Array.Copy(p_Datagram, p_Index, int16_bytes, 0, 2);
            if (BitConverter.IsLittleEndian) Array.Reverse(int16_bytes);
            p_Index += 2;
            return BitConverter.ToInt16(int16_bytes, 0);
        }
        private void InitImageBuffers(int p_NoOfBuffers, int p_WriteTimout)
        {
            _Images = new RingBuf<ImageData>(p_NoOfBuffers, p_WriteTimout);
            for (int i = 0; i < p_NoOfBuffers; i++)
            {
                _Images[i] = new ImageData(ImageBufferSize);
            }
        }
        /// <summary>
        /// Coalesces notifications: after the first Set following a Get, later Sets only increment
        /// the counter until Get clears the flag.
        /// </summary>
        private void NotifyWhenGetNotPending()
        {
            if (!_GetPending)
            {
                _GetPending = true;
                Notify();
            }
            _PendingCounter++;
        }
        private void Notify()
        {
            if (LiveImageChanged != null)
            {
                // Handlers receive a clone, so changing it cannot alter the stored direction.
                LiveImageChanged(this, _Direction.Clone());
            }
        }
        private void Set(double p_Hz, double p_V, double p_NiHz, double p_NiV,
            Int16 p_X, Int16 p_Y, Int16 p_Orientation,
            Byte[] p_ImageBuffer, int p_StartIndex, int p_Size)
        {
            _Direction.Hz = p_Hz;
            _Direction.V = p_V;
            _Direction.NiHz = p_NiHz;
            _Direction.NiV = p_NiV;
            _Crosshair.X = p_X;
            _Crosshair.Y = p_Y;
            _Orientation = p_Orientation;
            // The image bytes are copied into a preallocated slot and then published with Put, so
            // the caller's datagram array can be reused afterwards.
            ImageData idata = _Images.NextWritable();
            Array.Copy(p_ImageBuffer, p_StartIndex, idata.Data, 0, p_Size);
            idata.DataSize = p_Size;
            _Images.Put(idata);
            NotifyWhenGetNotPending();
        }
        private void Dispose(bool p_Disposing)
        {
            // A repeated Dispose call does nothing.
            if (!_Disposed)
            {
                if (p_Disposing)
                {
                    _MemoryStream.Dispose();
                    _MemoryStream = null;
                }
                _Disposed = true;
            }
        }
    }
}
