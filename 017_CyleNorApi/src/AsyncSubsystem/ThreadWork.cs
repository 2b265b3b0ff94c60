using System.Threading;

namespace CyleNor.Api.AsyncSubsystem
{
	/// <summary>
	/// base class derived from ThreadCore which implements a generic worker thread that can 
	/// process asynchronous command calls
	/// </summary>
	internal abstract class ThreadWork : ThreadCore
	{
		/// <summary>
		///  constructor
		/// </summary>
		/// <param name="name">notion</param>
		protected ThreadWork( string name )
			: this( name, ThreadPriority.Normal )
		{
		}
		
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="name">notion</param>
		/// <param name="priority">priority of the thread w.r.t windwos (TP_[HIGHEST|ABOVE_NORMAL|NORMAL|IDLE])</param>
		protected ThreadWork( string name, ThreadPriority priority )
			: base( name, ApartmentState.MTA, priority )
		{
		}
	}
}
