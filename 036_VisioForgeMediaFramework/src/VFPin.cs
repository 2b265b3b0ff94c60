namespace VisioForge.MediaFramework
{
    using System.Collections.Generic;

    /// <summary>
    /// Class VFPin
    /// </summary>
    public class VFPin
    {
        /// <summary>
        /// The _formats
        /// </summary>
        private readonly List<string> _formats = new List<string>();

        /// <summary>
        /// The _name
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets the formats.
        /// </summary>
        /// <value>The formats.</value>
        public List<string> Formats
        {
            // This returns the live list. It is never null and cannot be replaced, so callers fill
            // it in place.
            get { return this._formats; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this._name; }

            // The name is not validated. Null and empty values are stored as given.
            set { this._name = value; }
        }
    }
}
