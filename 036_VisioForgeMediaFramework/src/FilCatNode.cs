namespace VisioForge.MediaFramework
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Represents the Filter Category node.
    /// </summary>
    public struct FilCatNode
    {
        /// <summary>
        /// Local name.
        /// </summary>
        private string m_FriendlyName;

        /// <summary>
        /// Local description.
        /// </summary>
        private string m_Description;

        /// <summary>
        /// Local COM identifier.
        /// </summary>
        private Guid m_CLSID;

        /// <summary>
        /// Local FOURCC.
        /// </summary>
        private string m_FOURCC;

        /// <summary>
        /// DevicePath
        /// </summary>
        private string m_DevicePath;

        /// <summary>
        /// Gets or sets the friendly name of the filter.
        /// </summary>
        /// <value>The friendly name.</value>
        public string FriendlyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Being a struct, a copy read from a collection or property is changed by this
                // setter only in that copy, not in the stored record.
                return this.m_FriendlyName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_FriendlyName = value;
            }
        }

        /// <summary>
        /// Gets or sets the category device description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Description;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Description = value;
            }
        }

        /// <summary>
        /// Gets or sets the COM identifier of the filter.
        /// </summary>
        /// <value>The filter COM identifier.</value>
        public Guid CLSID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Holds Guid.Empty until set; the record has no constructor, so a default instance
                // has null strings and an empty identifier.
                return this.m_CLSID;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_CLSID = value;
            }
        }

        /// <summary>
        /// Gets or sets the code of the category device.
        /// </summary>
        /// <value>The filter code.</value>
        public string FOURCC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Kept as text as given, with no check on its length or characters.
                return this.m_FOURCC;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_FOURCC = value;
            }
        }

        /// <summary>gets the DevicePath</summary>
        /// <value> The DevicePath.</value>
        public string DevicePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // May be null for filters that are not tied to a device.
                return m_DevicePath;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_DevicePath = value;
            }
        }
    }
}
