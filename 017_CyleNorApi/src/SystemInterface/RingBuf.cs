using System;
using System.Threading;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// A ring buffer data structure.
    /// </summary>
    /// <remarks>Implementation for two threads (one writer and one reader) only.</remarks>
    internal class RingBuf<T>
    {
        /// <summary>Mutex protecting the cyclic array from simultaneous read/write</summary>
        private Mutex _mutex;

        /// <summary>positive if there is space in the buffer for writing </summary>
        private Semaphore _empty;

        /// <summary>positive if there are elements in the buffer for reading </summary>
        private Semaphore _filled;

        /// <summary>timeout for writing into the buffer if it is full (-1 for never timout)</summary>
        private int _write_timeout;

        #region indices for circular buffer

        /// <summary>index for writing</summary>
        private int _i;

        /// <summary>index for reading</summary>
        private int _j;

        #endregion

        #region constructor

        /// <summary>
        /// Constructs a new ring buffer object.
        /// </summary>
        /// <param name="buffer_size">
        /// Maximum number of elements in the buffer.
        /// When reaching this value, no more elements can be added to the buffer,
        /// until an element is removed from the buffer using method <see cref="Get">Get()</see>.
        /// </param>
        /// <param name="write_timeout">
        /// Timeout after which trying to put a new element into a full buffer overwrites the element at the write position.
        /// When set to -1, there is no timeout: the writer blocks forever if the buffer is full.
        /// </param>
        public RingBuf(int buffer_size, int write_timeout)
        {
            // Both indices start at slot 0, so the first Put fills the slot the first Get reads.
            _i = 0;
            _j = 0;
            _size = buffer_size;
            _write_timeout = write_timeout;
            // _empty starts full (buffer_size free slots) and _filled starts at zero. The two
            // counts always add up to buffer_size, apart from a read or write still in progress.
            _empty = new Semaphore(buffer_size, buffer_size);
            _filled = new Semaphore(0, buffer_size);
            _mutex = new Mutex();
            // The array length equals the semaphore maximum. This is why one successful _empty
            // wait always has a free slot behind it.
            _buffer = new T[_size];
        }

        #endregion

        #region ensure thread-safe access to the buffer

        /// <summary>
        /// Retrieves the next element of the buffer.
        /// </summary>
        /// <remarks>This function does not block your thread, but throws an exception if the buffer does not contain an element.</remarks>
        /// <returns>The first element held in this buffer</returns>
        public T Get()
        {
            // If the buffer is empty, there is nothing to read
			if (!_filled.WaitOne(0))
				throw new ExceptionEmptyImageBuffer();
            // POST: at least one element in buffer
            _mutex.WaitOne();
            // A zero timeout means Get never blocks. Holding the mutex keeps the reader from
            // seeing a slot the writer is still filling.
            T result = _buffer[_j++];
            // Wraps the read index. With size 4, reading slot 3 sets _j back to 0.
            _j %= _size;
            _mutex.ReleaseMutex();
            // POST: the element is read 
            _empty.Release(); // new space is available, so the writer can write again
            // _empty is released only after the mutex is freed, so a writer woken by it does not
            // wait on the mutex this thread still holds.
            return result;
        }

        /// <summary>
        /// Puts a new element into the buffer.
        /// </summary>
        /// <param name="data">The element to put into the buffer</param>
        public void Put(T data)
        {
            // With write_timeout of -1 this waits forever. Any other value bounds how long a full
            // buffer delays the writer.
            if (_empty.WaitOne(_write_timeout))
            {
                _mutex.WaitOne();
                // The slot is written before _filled is released, so a reader can never take a
                // slot that has not been written yet.
                _buffer[_i++] = data;
                _i %= _size;
                _mutex.ReleaseMutex();
                _filled.Release();
            }
            else
            {
                // Timeout branch: _i does not advance and _filled is not released, so the element
                // count does not change.
                _mutex.WaitOne();
                _buffer[_i] = data; // overwrite last element
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns the element in the slot the next Put writes to, under the mutex. The read and
        /// write positions are left unchanged.
        /// </summary>
        public T NextWritable()
        {
            _mutex.WaitOne();
            T result = _buffer[_i];
            _mutex.ReleaseMutex();
            return result;
        }

        #endregion

        #region cyclic buffer and indices

        /// <summary>cylic array containing the current elements of the buffer</summary>
        private T[] _buffer;

        /// <summary>Maximum number of elements</summary>
        private int _size;

        /// <summary>
        /// Array access to elements (protects against simultaneous read/write)
        /// <para>During a Get, a new element is put into the buffer (overwriting the old one) </para>
        /// <para>During a Put, the oldest element gets lost</para>
        /// </summary>
        /// <param name="index">index of element counted from the write position (0 is the next slot to be written, size-1 is the most recently written)</param>
        /// <returns>element</returns>
        public T this[int index]
        {
            get
            {
                // The range check runs before the mutex is taken, so an invalid index throws
                // without locking.
                if (index < 0 || index >= _size)
                    throw new IndexOutOfRangeException();
                _mutex.WaitOne();
                // Adds _size twice so a negative remainder becomes a valid slot. Example with size
                // 4 and _i = 1: index 0 maps to slot 1, and index 3 maps to ((1-4+3)%4+4)%4 = 0.
                int i = ((_i - _size + index) % _size + _size) % _size;
                T data = _buffer[i];
                _mutex.ReleaseMutex();
                return data;
            }
            set
            {
                if (index < 0 || index >= _size)
                    throw new IndexOutOfRangeException();
                _mutex.WaitOne();
                // Like the getter, this counts index from the write position.
                _buffer[((_i - _size + index) % _size + _size) % _size] = value;
                _mutex.ReleaseMutex();
            }
        }

        #endregion
    }
}
