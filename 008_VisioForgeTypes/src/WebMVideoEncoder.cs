namespace VisioForge.Types
{
	/// <summary>
	/// Container video encoder.
	/// </summary>
	public enum WebMVideoEncoder
	{
		/// <summary>
		/// The VP8.
		/// </summary>
		VP8 = 0,

		/// <summary>
		/// The VP9
		/// </summary>
		VP9
	}
}
