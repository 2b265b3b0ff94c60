namespace VisioForge.MediaFramework
{
    using DirectShowLib;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents the collection of pins.
    /// </summary>
    public class VFPinList
    {
        /// <summary>
        /// Local collection of pins.
        /// </summary>
        private readonly List<IPin> PinList;

        /// <summary>
        /// COM reference to the IBaseFilter.
        /// </summary>
        private IBaseFilter m_baseFilter;

        /// <summary>
        /// Local collection of boolean values associated with pins.
        /// </summary>
        private List<bool> m_Used;

        /// <summary>
        /// Gets the associated with pins collection.
        /// </summary>
        /// <value>The Used.</value>
        public List<bool> Used
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Runs parallel to the pin list: entry i marks pin i as handed out, so Clear will
                // not release it; Add, Insert and Remove keep it in step.
                return this.m_Used;
            }
        }

        /// <summary>
        /// Gets the value indicated that the pin at the specifed index is connected.
        /// </summary>
        /// <param name="index">The index of the pin.</param>
        /// <returns>Return True, if pin at the specifed index is connected.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Connected(int index)
        {
            IPin result;
            // The connected pin returned here is not released, and a null pin at this index throws
            // a NullReferenceException.
            this[index].ConnectedTo(out result);
            return result != null;
        }

        /// <summary>
        /// Gets or sets the pin with the specified index.
        /// </summary>
        /// <param name="index">The index of pin.</param>
        /// <returns>The pin at the specified index.</returns>
        public IPin this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
                return this.PinList[index];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.PinList[index] = value;
            }
        }

        /// <summary>
        /// Gets the information of the pin at the specifed index.
        /// </summary>
        /// <param name="index">The index of the pin.</param>
        /// <returns>Return the pin information, or an empty one if the pin is null.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PinInfo PinInfo(int index)
        {
            // A null slot gives a default PinInfo rather than an exception.
            if (this.PinList[index] != null)
            {
                PinInfo pi;
                // The filter reference held in the returned info is not released here, so the
                // caller owns it.
                this[index].QueryPinInfo(out pi);
                return pi;
            }

            return new PinInfo();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VFPinList"/> class.
        /// </summary>
        /// <param name="baseFilter">The base Filter.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VFPinList(IBaseFilter baseFilter)
        {
            this.PinList = new List<IPin>();
            this.m_Used = new List<bool>();
            this.m_baseFilter = baseFilter;
            // A null filter leaves both lists empty, because Update returns early.
            this.Update();
        }

        /// <summary>
        /// Clears this all pin collections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            int index = 0;
            foreach (IPin pin in PinList)
            {
                // Pins marked as used are skipped and stay alive; the flag list is kept the same
                // length as the pin list.
                if (!this.m_Used[index] && pin != null)
                {
                    Marshal.ReleaseComObject(pin);
                }

                index++;
            }

            // Both lists are emptied together to keep their indexes matched.
            this.PinList.Clear();
            this.m_Used.Clear();
        }

        /// <summary>
        /// Gets the Count of the pins.
        /// </summary>
        /// <returns>Return the count of the local pins.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Count()
        {
            return this.PinList.Count;
        }

        /// <summary>
        /// Removes the pin from collection with the specifed index.
        /// </summary>
        /// <param name="index">The index of the pin.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
            this.PinList.RemoveAt(index);
            this.m_Used.RemoveAt(index);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~VFPinList()
        {
            // Runs on the finalizer thread, so the COM objects it releases may be freed from a
            // thread other than the one that made them.
            this.Clear();
            if (this.m_baseFilter != null)
            {
                Marshal.ReleaseComObject(this.m_baseFilter);
                this.m_baseFilter = null;
            }
        }

        /// <summary>
        /// Adds the specified pin to collection.
        /// </summary>
        /// <param name="item">The pin to add to collection.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(IPin item)
        {
            this.PinList.Add(item);
            this.m_Used.Add(false);
        }

        /// <summary>
        /// Assigns the specified base Filter to the collection, cleanup old.
        /// </summary>
        /// <param name="baseFilter">The base Filter.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Assign(IBaseFilter baseFilter)
        {
            // The old pins and the old filter are dropped here without being released.
            this.PinList.Clear();
            this.m_Used.Clear();
            this.m_baseFilter = baseFilter;
            // A null filter leaves the list empty instead of throwing.
            if (this.m_baseFilter != null)
            {
                this.Update();
            }
        }

        /// <summary>
        /// Firsts this instance.
        /// </summary>
        /// <returns>Return the first pin in the collection.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPin First()
        {
            // Throws when the list is empty.
            return this.PinList[0];
        }

        /// <summary>
        /// Indexes the of the specified item.
        /// </summary>
        /// <param name="item">The search pin.</param>
        /// <returns>Return the index of the searched pin.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(IPin item)
        {
            return this.PinList.IndexOf(item);
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, IPin item)
        {
            this.PinList.Insert(index, item);
            this.m_Used.Insert(index, false);
        }

        /// <summary>
        /// Lasts this instance.
        /// </summary>
        /// <returns>Return the last pin in the collection.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPin Last()
        {
            // On an empty list the index is -1, which throws ArgumentOutOfRangeException.
            return this.PinList[this.PinList.Count - 1];
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Return True, in case pin with the specifed value removed from collection.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(IPin item)
        {
            int index = this.PinList.IndexOf(item);
            if (index < 0)
            {
                return false;
            }

            this.PinList.RemoveAt(index);
            this.m_Used.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Updates this collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // A one-slot buffer, so the enumerator hands over one pin per call to Next.
            IPin[] pins = new IPin[1];
            this.PinList.Clear();
            this.m_Used.Clear();

            IEnumPins pinEnum = null;
            if (this.m_baseFilter != null)
            {
                this.m_baseFilter.EnumPins(out pinEnum);
            }
            else
            {
                return;
            }

            if (pinEnum != null)
            {
                // Next returns zero (S_OK) only when it filled the slot; S_FALSE or an error ends
                // the loop.
                while (pinEnum.Next(1, pins, IntPtr.Zero) == 0)
                {
                    this.PinList.Add(pins[0]);

                    // Every pin read from the filter starts as not used, so Clear will release it.
                    this.m_Used.Add(false);
                }

                // The enumerator is released as soon as it is done; the pins it returned are still
                // held in the list.
                Marshal.ReleaseComObject(pinEnum);
            }
        }
    
        public void Dispose()
        {
            // Releases the pins not handed out, as Clear does.
            this.Clear();
        }
}
}
