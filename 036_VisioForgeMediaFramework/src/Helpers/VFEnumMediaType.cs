using System.Collections.Generic;

using DirectShowLib;
using DirectShowLib.DES;

using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.Helpers
{
    /// <summary>
    /// Represents enumeration of IAMMediaTypes
    /// </summary>
    public class VFEnumMediaType
    {
        /// <summary>
        /// Contains AMMediaTypes.
        /// </summary>
        private readonly List<AMMediaType> m_items;

        /// <summary>
        /// Number of items
        /// </summary>
        public int Count { get { return m_items.Count; } }

        /// <summary>
        /// Frees the media types held and empties the list.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in m_items)
            {
                DsUtils.FreeAMMediaType(item);
            }

            m_items.Clear();
        }

        /// <summary>
        /// Get mediatype
        /// </summary>
        /// <param name="index">media type index</param>
        /// <returns>AMMediaType</returns>
        public AMMediaType Items(int index)
        {
            return m_items[index];
        }

        /// <summary>
        /// Return description of a particular media type
        /// </summary>
        /// <param name="index">media type index</param>
        /// <returns>description</returns>
        public string MediaDescription(int index)
        {
            // An index outside 0..Count-1 yields an empty string instead of an exception. Items
            // and Delete do throw on a bad index.
            if (index < Count && index > -1)
                return MediaTypeHelper.GetMediaTypeDescription(m_items[index]);

            return string.Empty;
        }

        /// <summary>
        /// Construct an empty list.
        /// </summary>
        public VFEnumMediaType()
        {
            m_items = new List<AMMediaType>();
        }

        /// <summary>
        /// Construct list based on the output pin
        /// </summary>
        /// <param name="pin">IPin</param>
        public VFEnumMediaType(IPin pin)
        {
            m_items = new List<AMMediaType>();

            if (pin != null)
            {
                IEnumMediaTypes enumTypes;

                // A result of 0 means the enumerator was obtained. On any other result the list
                // stays empty.
                if (pin.EnumMediaTypes(out enumTypes) == 0)
                {
                    Assign(enumTypes);
                }
            }
        }

        /// <summary>
        /// Return the media type descriptions as List
        /// </summary>
        /// <returns>List</returns>
        public List<string> Descriptions()
        {
            var result = new List<string>();

            foreach (AMMediaType mediaType in m_items)
                result.Add(MediaTypeHelper.GetMediaTypeDescription(mediaType));

            return result;
        }

        /// <summary>
        /// add item
        /// </summary>
        /// <param name="item"></param>
        public void Add(AMMediaType item)
        {
            m_items.Add(item);
        }

        /// <summary>
        /// loads the formats into a list.
        /// </summary>
        /// <param name="enumMT">IEnumMediaTypes</param>
        public void Assign(IEnumMediaTypes enumMT)
        {
            // Existing entries are freed before new ones are loaded, so calling Assign again
            // replaces the list rather than appending to it.
            if (Count > 0)
                Clear();

            if (enumMT != null)
            {
                var prop = new AMMediaType[] { null };

                // Next returns 0 only while it fetches a media type and a nonzero value once the
                // enumerator is exhausted, which ends the loop. The fetched-count pointer may be
                // zero because exactly one item is requested per call.
                while (enumMT.Next(1, prop, System.IntPtr.Zero) == 0)
                    m_items.Add(prop[0]);
            }
        }

        /// <summary>
        /// Load streams from output pin 
        /// </summary>
        /// <param name="pin">pin to assign items</param>
        public void Assign(IPin pin)
        {
            if (pin != null)
            {
                IEnumMediaTypes enumMT;

                // The list is emptied even if the pin then fails to enumerate its types, which
                // leaves the list empty.
                Clear();

                if (pin.EnumMediaTypes(out enumMT) == 0)
                {
                    Assign(enumMT);
                }
            }
        }

        /// <summary>
        /// Loads the media types of another pin in place of the current ones.
        /// </summary>
        /// <param name="pin">pin to assign items</param>
        public void Reset(IPin pin)
        {
            Assign(pin);
        }

        /// <summary>
        /// Load streams from file
        /// </summary>
        /// <param name="fileName">filename to load</param>
        public void Assign(string fileName)
        {
            int nStreams;
            AMMediaType MT;

            IMediaDet MDet;

            // Destroy existing lists
            Clear();

            // Get an IMediaDet interface
            MDet = (IMediaDet)new MediaDet();

            // Specify a file
            if (MDet.put_Filename(fileName) == 0)
            {
                // Get # of streams
                MDet.get_OutputStreams(out nStreams);

                if (nStreams > 0)
                {
                    // With nStreams = 3, this reads streams 0, 1 and 2.
                    for (int i = 0; i <= nStreams - 1; i++)
                    {
                        MT = new AMMediaType();

                        // The stream must be selected before its media type is read, because
                        // get_StreamMediaType reports on the current stream.
                        MDet.put_CurrentStream(i);
                        MDet.get_StreamMediaType(MT);

                        m_items.Add(MT);
                    }
                }
            }

            // This runs whether or not put_Filename succeeded, so the detector object is released
            // even when the file cannot be opened.
            Marshal.ReleaseComObject(MDet);
        }

        /// <summary>
        /// Destroy media types in list
        /// </summary>
        public void Clear()
        {
            try
            {
                if (Count != 0)
                {
                    // Each free is wrapped on its own so that one failing entry does not stop the
                    // rest from being released. The list is still emptied afterwards.
                    for (int i = 0; i < Count; i++)
                        try { DsUtils.FreeAMMediaType(m_items[i]); }
                        catch 
                        { }
                }

                m_items.Clear();
            }
            catch 
            { }
        }

        /// <summary>
        /// Destroy media types in list except first
        /// </summary>
        public void ClearExceptFirst()
        {
            try
            {
                if (Count > 1)
                {
                    // Freeing starts at index 1, so the first media type's buffers are not
                    // released here. The freed entries are then removed, leaving only the first
                    // entry.
                    for (int i = 1; i < Count; i++)
                        try { DsUtils.FreeAMMediaType(m_items[i]); }
                        catch
                        { }

                    m_items.RemoveRange(1, Count - 1);
                }
            }
            catch 
            { }
        }

        /// <summary>
        /// delete index
        /// </summary>
        /// <param name="index"></param>
        public void Delete(int index)
        {
            // A null entry has nothing to free, but it is still removed from the list.
            if (m_items[index] != null)
                DsUtils.FreeAMMediaType(m_items[index]);

            m_items.RemoveAt(index);
        }
    }
}
