/*
 * Wraps the pins of a DirectShow filter in a list, filling it by enumerating the filter's pins one
 * at a time. Each pin has a matching flag at the same index in a parallel Used list, and the add,
 * insert and remove methods change both lists together so the indices stay aligned. On dispose or
 * finalization, pins whose flag is false are released with Marshal.ReleaseComObject, while pins
 * flagged true are left for the caller.
 */
using DirectShowLib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

#pragma warning disable 8618 // Non-nullable field is uninitialized
    public class VFPinList : IDisposable
    {
        private readonly List<IPin> FItems;
        private IBaseFilter? FFilter;
        /// <summary>
        /// Parallel to FItems, a true entry marks a pin that Clear must not release.
        /// </summary>
        private readonly List<bool> FUsed;

        public List<bool> Used
        {
            get { return FUsed; }
        }

        /// <summary>
        /// Asks the pin for its peer; a null peer means the pin is not connected.
        /// </summary>
        public bool Connected(int index)
        {
            this[index].ConnectedTo(out IPin pin);
            return pin != null;
        }

        public IPin this[int index]
        {
            get { return FItems[index]; }
            set { FItems[index] = value; }
        }

        public PinInfo GetPinInfo(int index)
        {
            // A null entry yields a default PinInfo instead of querying the pin.
            if (FItems[index] != null)
            {
                this[index].QueryPinInfo(out PinInfo info1);
                return info1;
            }
            else
                return new PinInfo();
        }

        public VFPinList(IBaseFilter baseFilter)
        {
            FFilter = baseFilter;

            FUsed = new List<bool>();
            FItems = new List<IPin>();
            Update();
        }

        public VFPinList()
        {
            FUsed = new List<bool>();
            FItems = new List<IPin>();
        }

        /// <summary>
        /// Relies on FUsed having an entry for every item, and skips any pin that is marked used or
        /// is null.
        /// </summary>
        private void Clear()
        {
            var index = 0;
            foreach (var item in FItems)
            {
                if (!FUsed[index] && (item != null))
                    Marshal.ReleaseComObject(item);

                index++;
            }

            FItems.Clear();
            FUsed.Clear();
        }

        public int Count()
        {
            return FItems.Count;
        }

        public void RemoveAt(int index)
        {
            FItems.RemoveAt(index);
            FUsed.RemoveAt(index);
        }

        ~VFPinList()
        {
            Dispose(false);
        }

        public void Add(IPin item)
        {
            FItems.Add(item);
            FUsed.Add(false);
        }

        /// <summary>
        /// Empties both lists before reading the new filter's pins, so with a null filter the list
        /// stays empty.
        /// </summary>
        public void Assign(IBaseFilter baseFilter)
        {
            FItems.Clear();
            Used.Clear();
            FFilter = baseFilter;
            if (FFilter != null)
                Update();
        }

        /// <summary>
        /// Throws on an empty list, as Last does.
        /// </summary>
        public IPin First()
        {
            return FItems[0];
        }

        public int IndexOf(IPin item)
        {
            return FItems.IndexOf(item);
        }

        public void Insert(int index, IPin item)
        {
            FItems.Insert(index, item);
            FUsed.Insert(index, false);
        }

        public IPin Last()
        {
            return FItems[FItems.Count - 1];
        }

        public void Update()
        {
            IEnumPins enumPins;
            IPin[] pin = new IPin[1];

            FItems.Clear();
            FUsed.Clear();
            if (FFilter != null)
                FFilter.EnumPins(out enumPins);
            else
                return;

            if (null == enumPins)
                return;

            // Next returns 0 (S_OK) only when it fetched the one requested pin, so the loop stops
            // at the end of the enumeration or on any other result.
            while (enumPins.Next(1, pin, IntPtr.Zero) == 0)
            {
                Add(pin[0]);
            }

            // Only the enumerator is released here, and the pins it produced stay in the list.
            Marshal.ReleaseComObject(enumPins);
        }

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Runs Clear at most once, whether it is called from Dispose or from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                Clear();
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
        #endregion
    }
}
