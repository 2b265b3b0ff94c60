namespace VisioForge.Shared
{
	/// <summary>
	/// The FindFilterCategories function stores all filter categories in the 
	/// specified list. Each element in the list includes the 
	/// Friendly and Unique names of the filter category.
	/// </summary>
	public struct FilCatNode
	{
        /// <summary>
		/// User-specified name for the category. 
		/// </summary>
		public string FriendlyName { get; set; }

		/// <summary>
		/// Human-readable string describing a filter 
		/// category.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// GUID that uniquely identifies the category.
		/// </summary>
		public System.Guid CLSID { get; set; }

		/// <summary>
		/// FOURCC string that uniquely identifies the COM interface type.
		/// </summary>
		public string FOURCC { get; set; }

		/// <summary>
		/// Device Path of the instance that uniquely identifies a physical device.
		/// </summary>
		public string DevicePath { get; set; }
	}
}
