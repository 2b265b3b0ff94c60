using System.Collections.Generic;

namespace VisioForge.Shared
{
	/// <summary>
	/// Represents the class for creating pins
	/// </summary>
	public class VFPin
	{
		/// <summary>
		/// Created once in the constructor and never replaced, so Formats is never null. Callers
		/// fill it in place.
		/// </summary>
		private readonly List<string> FFormats;

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
		/// <summary>
		/// Gets or sets the formats.
		/// </summary>
		/// <value>The formats.</value>
		public List<string> Formats
		{
			get { return FFormats; }
		}

        /// <summary>
		/// Creates a new instance of the <see cref="VFPin"/> class.
		/// </summary>
		public VFPin()
		{
			FFormats = new List<string>();
		}
	}
}
