namespace Falcon.Core.Geometry
{
	/// <summary>
	/// Types of different possible fillets.
	/// </summary>
	public enum FilletType
	{
		/// <summary>
		/// These explicit values may be stored or compared as numbers, so existing values should
		/// not be renumbered.
		/// </summary>
		Radius = 0,

		Sharp = 1,

		Chamfer = 2
	}

}
