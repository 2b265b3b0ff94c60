/*
 * A singleton state entered at the end of shutdown that adds no behaviour of its own, so each
 * request is handled by what it inherits from CStateConfiguring. Instance is null before Create
 * and after Delete.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// State Terminated
	/// </summary>
	internal class CStateTerminated : CStateConfiguring
	{
		#region singleton instantiation and reset
		// private instance
		private static CStateTerminated _Instance;

		public static CStateTerminated Instance
		{
			get { return CStateTerminated._Instance; }
		}

		public static void Create()
		{
			CStateTerminated._Instance = new CStateTerminated();
		}

		public static void Delete()
		{
			CStateTerminated._Instance = null;
		}
		#endregion
	}
}
