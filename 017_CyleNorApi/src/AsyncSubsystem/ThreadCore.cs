using System;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace CyleNor.Api.AsyncSubsystem
{
	/// <summary>
	/// base class for thread representations
	/// </summary>
	internal abstract class ThreadCore
	{
		/// <summary>
		/// local thread wake up reason
		/// </summary>
		public enum WaitExpired
		{
			/// <summary>
			///  a message event (a Windows Direct Message) was received  
			/// </summary>
			MsgReceived,
			/// <summary>
			///  timeout 
			/// </summary>
			TimeoutExpired, 
			/// <summary>
			///  a standard object sspecified by the argument syncArray was signalled. 
			/// </summary>
			HandleSignalled
		};

		public string Name
		{
			get
			{
				return this._Thread.Name;
			}
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="name">notion</param>
		protected ThreadCore( string name, ApartmentState apartmentState, ThreadPriority priority )
		{
			this._TerminationEvent				= new ManualResetEvent( false );
			ThreadStart start					= new ThreadStart( this.Run );
			this._Thread						= new Thread( start );
			this._Thread.SetApartmentState( apartmentState );
			this._Thread.Name					= name;
			this._Thread.Priority				= priority;
		}

		/// <summary>
		/// Waits until one of the given handles is signalled, the timeout expires or a message
		/// arrives in the message queue of the calling thread.
		/// </summary>
        [DllImport("User32.dll")]
        unsafe private static extern uint MsgWaitForMultipleObjects(uint nCount, int* pHandles, bool bWaitAll, uint dwMilliseconds, uint dwWakeMask);

        [DllImport("User32.dll")]
        unsafe private static extern uint MsgWaitForMultipleObjectsEx(uint nCount, int* pHandles, uint dwMilliseconds, uint dwWakeMask, uint dwFlags);


		/// <summary>
		/// INFINITE for the native wait; a timeout of 0 is mapped to this, so zero means wait
		/// forever, not poll.
		/// </summary>
		private const uint InfiniteTimeoutValue = 0xFFFFFFFF;
		private const int WAIT_TIMEOUT = 258;
		private const uint QS_ALLEVENTS = 0x05FF;

		private static CultureInfo systemCultureInfo = CultureInfo.InvariantCulture;

		/// <summary>
		/// overide for your thread functionality
		/// </summary>
		protected abstract void ThreadMain();

		/// <summary>
		///  Wait for in array fisted notification
		/// </summary>
		/// <param name="waitHandles">wait handles</param>
		/// <param name="signalledIndex">Signalled wait handle index</param>
		/// <returns></returns> 
		public static WaitExpired MsgWaitAny( WaitHandle[] waitHandles, out int signalledIndex )
		{         
			return MsgWaitAny( waitHandles, 0, out signalledIndex );
		}
		
		/// <summary>
		///  Wait for in array fisted notification
		/// </summary>
		/// <param name="waitHandles">wait handles</param>
		/// <param name="timeout">timeout in milliseconds</param>
		/// <param name="signalledIndex">Signalled wait handle index</param>
		/// <returns></returns>
		public static WaitExpired MsgWaitAny( WaitHandle[] waitHandles, uint timeout, out int signalledIndex )
		{
			return MsgWaitAnyUnsafe( waitHandles, timeout, out signalledIndex );
		}

		/// <summary>
		/// Wait for in array fisted notification
		/// </summary>
		/// <param name="waitHandles">wait handles</param>
		/// <param name="timeout">timeout in milliseconds</param>
		/// <param name="signalledIndex">Signalled wait handle index</param>
		/// <returns></returns>
		unsafe private static WaitExpired MsgWaitAnyUnsafe( WaitHandle[] waitHandles, uint timeout, out int signalledIndex )
		{	
			int result = 0;

			IntPtr[] waitHndlArray = new IntPtr[waitHandles.Length];

			for ( int i = 0; i < waitHandles.Length; i++ ) 
			{
				// The handle is kept at full pointer width, as the native call expects.
				waitHndlArray[i] = waitHandles[i].SafeWaitHandle.DangerousGetHandle();
			}

			fixed ( IntPtr* pTmp = waitHndlArray )
			{		
				uint dwTimeout					= InfiniteTimeoutValue;
				if ( timeout > 0 )
				{
					dwTimeout					= timeout;
				}

				// The wake mask lets any message posted to this thread end the wait as well as the
				// handles.
				result = (int)MsgWaitForMultipleObjects( (uint)waitHndlArray.Length, (int*)pTmp, false, dwTimeout, QS_ALLEVENTS );

			}
         
			if( result == WAIT_TIMEOUT )
			{
				signalledIndex				= -1;
				return WaitExpired.TimeoutExpired;
			}
			else if ( result == waitHndlArray.Length )
			{
				// message received
				signalledIndex				= -1;
				return WaitExpired.MsgReceived;
			}
            
			// Any other return, including WAIT_FAILED or abandoned codes, is passed through as a
			// handle index unchecked.
			signalledIndex					= result;
			return WaitExpired.HandleSignalled;
		}

		/// <summary>
		/// Terminates the thread
		/// </summary>
		public virtual void Terminate()
		{
			this._TerminationEvent.Set();
			// Blocks until ThreadMain sees the termination event; called from the thread itself,
			// it would wait forever.
			this._Thread.Join();
		}

		/// <summary>
		///  starts the thread
		/// </summary>
		public virtual void Start()
		{
			this._Thread.Start();
		}

		/// <summary>
		/// thread body
		/// </summary>
		private void Run()
		{					
			// set global system culture
			this._Thread.CurrentCulture					= systemCultureInfo;
			// Every worker thread formats with the invariant culture, whatever the process culture
			// is.
			this._Thread.CurrentUICulture				= systemCultureInfo;
			Trace.WriteLine(  "Thread '" + this._Thread.Name + "', culture '" + systemCultureInfo.Name + "' started..."  );
			// start thread main loop
			try
			{
				// Exceptions are caught here so a failing thread body ends only its own thread and
				// not the process.
				this.ThreadMain();		// blocks until thread terminates
			}
			catch ( Exception e )
			{
				// shield exceptions from all threads
				Console.WriteLine(  "[E] in Thread '" + this._Thread.Name + "' :" + e.Message );
				Console.WriteLine(  "[E] ***************** Stack Trace *********************" );
				Console.Write(  e.StackTrace );
				Console.WriteLine(  "[I]    Thread '" + this._Thread.Name + "' terminates..." );
			}
		}

		// member variables

		protected ManualResetEvent	_TerminationEvent;
		protected Thread				_Thread;
        
	}
}
