using System;
using System.Threading;             
using CyleNor.Api.AsyncSubsystem;
using System.Timers;
using System.Collections;
using CyleNor.Api.Logging;

using Timer = System.Timers.Timer;

namespace CyleNor.Api.AsyncSubsystem
{
	/// <summary>
	/// thread for processing/dispatching commands
	/// </summary>
	internal class ThreadWorkImplementation : ThreadWork
	{
		/// <summary>
		/// Shared logger for all instances under the name AsyncSubsystem.
		/// </summary>
		private static readonly ILog _Logger = LogManager.GetLogger( "AsyncSubsystem" );

		private const int QueueCount						= 3;
		private const uint WakeUpMaskCommandAboveNormal		= 0x01;
		private const uint WakeUpMaskCommandHigh			= 0x02;
		private const uint WakeUpMaskActionsDone			= 0x40;

		// local event used for immediate wake up without any effect; used in WaitOnActionDone
		private readonly ManualResetEvent	_DummyEvent;
		private readonly Timer				_Timer;
		/// <summary>
		/// Guarded by lock(this); OnTimedEvent reads it so a tick already in flight when StopTimer
		/// runs adds no command.
		/// </summary>
		private          bool				_TimerStopped;	// set when the timer was stopped; suppresses further timer commands

		private readonly SubsystemImplementation	_Context;
		private readonly CommandQueue[]				_CommandQueues;

		public int TimerInterval
		{
			get
			{
				lock ( this )
				{
					return (int)_Timer.Interval;
				}
			}
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="context">specifies the context of the thread for dispatching</param>
		/// <param name="name">notion</param>
		public ThreadWorkImplementation( SubsystemImplementation context, string name )
			: base( name )
		{
			// save context
			this._Context					= context;
			// Queue index equals the EAsyncCallQueue value, which WaitForEvent's fixed index cases
			// rely on.
			this._DummyEvent				= new ManualResetEvent( false );
			// create command queues
			this._CommandQueues				= new CommandQueue[ 3 ];
			for ( int i = 0; i < 3; i++ )
			{
				this._CommandQueues[i]		= new CommandQueue( (EAsyncCallQueue)i );
			}

			// create timer event source
			this._Timer						= new Timer();
			this._Timer.Elapsed += new ElapsedEventHandler( OnTimedEvent );
		}

		private void OnTimedEvent( Object source, ElapsedEventArgs e )
		{
			lock ( this )
			{
				if ( !_TimerStopped )
				{
					// Unique add: a tick arriving while a timer command is still queued replaces
					// it, so slow processing never piles up ticks.
					this.AddCommand( new CommandTimer( this._Context ), EAsyncCallQueue.QueueAboveNormal, true );
				}
			}
		}

		/// <summary>
		/// This method adds a new command to the specified queue of the thread. If the new command
		/// should be unique than all commands of the same type which are still located in the queue
		/// are skipped!
		/// </summary>
		/// <param name="command">The command to be added</param>
		/// <param name="priority">The priority to issue the command</param>
		/// <param name="uniqCommand">Specifies uniqueness</param>
		public void AddCommand( Command command, EAsyncCallQueue priority, bool uniqCommand )
		{	
			// check whether calling from the thread itself or from any other thread
			if ( this._Thread.Equals( Thread.CurrentThread ) ) 
			{
				// dispatch is called from one single thread context: this thread
				// DO NOT CALL IN NON ASYNC CONTEXTS!
				this.DispatchCommand( command );		        
			}
			else
			{
				// another thread is responsible for adding a call to the queue
				this._CommandQueues[(int)priority].AddTail( command, uniqCommand );
			}
		}

		public void SuspendCommandQueue( EAsyncCallQueue queue )
		{
			this._CommandQueues[(int)queue].Suspend();
		}

		public void ResumeCommandQueue( EAsyncCallQueue queue )
		{
			this._CommandQueues[(int)queue].Resume();
		}
	                                   
		public void FlushCommandQueue( EAsyncCallQueue queue )
		{
			this._CommandQueues[(int)queue].Flush();
		}

		/// <summary>
		/// This function waits for event processing that terminates when any of the following events occur:
		/// - an array of synchronization objects is signalled
		/// - any action enabled by the function wake-up mask occurs
		/// </summary>
		/// <param name="syncArray">The synchronization object array on which to wait</param>
		/// <param name="wakeUpMask">Specifies the wake-up mask</param>
		/// <param name="timeout">time to wait in milliseconds. Note that windows has NOT an accurate hr timer so that time granularitiy is 50 to 150ms</param>
		/// <param name="signalledIndex">Specifies the index value of the synchronization object that was signalled</param>
		/// <returns>reason why wait operation finished</returns>
		public EInterruptReason WaitOnActionDone( SyncObjArray syncArray, uint wakeUpMask, int timeout, out int signalledIndex)
		{
			int signalled					= 0;        // index of signalled evt in standard sync object array

			EInterruptReason ret_val		= EInterruptReason.ActionsDone;
			ArrayList syncObjArray			= new ArrayList();

			// An empty array returns at once as ActionsDone with index -1, without waiting.
			if ( syncArray.Count == 0 )
			{
				signalledIndex				= -1;
				return EInterruptReason.ActionsDone;
			}
			signalledIndex					= 0;

			// Fixed prefix: termination, high and above-normal queue events and the dummy event;
			// the normal queue is left out so its commands wait until this call returns.
			syncObjArray.Add( this._TerminationEvent );
			syncObjArray.Add( this._CommandQueues[0].GetEvent() );	// high priority queue
			syncObjArray.Add( this._CommandQueues[1].GetEvent() );	// above normal priority queue
			syncObjArray.Add( this._DummyEvent );

			// size is the offset of the first caller handle in the wait array.
			int size						= syncObjArray.Count;

			for ( int i = 0; i < syncArray.Count; i++)  
			{	
				syncObjArray.Add( (WaitHandle)syncArray[i] );
			}

			bool fWait						= true;
			while ( fWait ) 
			{
				if (fWait)
				{
					WaitHandle[] arrHandles						= new WaitHandle[syncObjArray.Count];

					syncObjArray.CopyTo( arrHandles );

					EAsyncThreadWakeUpReason wakeUpReason			= this.WaitForEvent( arrHandles, timeout, out signalled );
    
					switch ( wakeUpReason ) 
					{
						case EAsyncThreadWakeUpReason.WakeUpCommandHigh:		
							ret_val									= EInterruptReason.CommandHigh;
							// Commands that arrive are dispatched inside WaitForEvent; the mask
							// only decides whether the wait then ends.
							fWait									= ( wakeUpMask & WakeUpMaskCommandHigh ) == 0;
							break;

						case EAsyncThreadWakeUpReason.WakeUpTerminateThread:		
							// Termination is reported as CommandHigh and always ends the wait.
							ret_val									= EInterruptReason.CommandHigh;
							fWait									= false;
							break;

						case EAsyncThreadWakeUpReason.WakeUpCommandAboveNormal:		
							ret_val									= EInterruptReason.CommandAboveNormal;
							fWait									= ( wakeUpMask & WakeUpMaskCommandAboveNormal ) == 0;
							break;

						case EAsyncThreadWakeUpReason.WakeUpImplEvent:		
							ret_val									= EInterruptReason.ActionsDone;
							if ( ( wakeUpMask & WakeUpMaskActionsDone ) == 0 ) 
							{
								fWait								= false;
								signalledIndex						= signalled;
							}
							break;

						case EAsyncThreadWakeUpReason.WakeUpTimeout:		
							ret_val									= EInterruptReason.Timeout;
							fWait									= false;
							break;

						default:
							if (wakeUpReason == EAsyncThreadWakeUpReason.WakeUpCommandNormal)
							{
								_Logger.Warn( String.Format( "unhandeled WakeUp event: reason={0}", wakeUpReason.ToString() ) );
							}
							else
							{
								_Logger.Warn( String.Format( "unknown WakeUp event: reason={0}", wakeUpReason.ToString() ) );
							}
							break;
					}

					// check if any asynchronous error occurred
					syncArray.HasException();

					// remove the signalled sync object and keep waiting for the remaining ones
					if ( fWait && ( ret_val == EInterruptReason.None ) ) {
						syncObjArray.RemoveAt( signalled + size );
                	
						if ( syncObjArray.Count == size ) {
							fWait				= false;
						}
					}

					// clean up
					arrHandles					= null;
				}
			}

			return ret_val;
		}

		public void StartTimer( double period )
		{
			lock ( this )
			{
				if ( !this._Timer.Enabled )
				{
					// Interval is applied only when the timer is off; a second StartTimer with a
					// new period is ignored until StopTimer.
					this._Timer.Interval = period;
					this._Timer.Start();
					_TimerStopped			= false;
				}
			}
		}

		public void StopTimer()
		{
			lock ( this )
			{
				this._Timer.Stop();
				_TimerStopped				= true;
				// Timer commands already queued in the above-normal queue are discarded so none
				// run after the stop.
				this._CommandQueues[1].SkipCommand( typeof( CommandTimer ) );
			}
		}

		/// <summary>
		///  creates a waithandle sync array
		/// </summary>
		/// <returns>WaitHandle array</returns>
		protected WaitHandle[] BuildStandardSyncArray()
		{
			// Layout fixed by WaitForEvent: 0 termination, then queue events by EAsyncCallQueue
			// value (1 high, 2 above normal, 3 normal).
			WaitHandle[] handles			= new WaitHandle[QueueCount + 1];

			// always put termination event at first place
			handles[0]						= this._TerminationEvent;
			for ( int i = 0; i < QueueCount; i++ )
			{
				handles[i+1]				= _CommandQueues[i].GetEvent();
			}

			return handles;
		}

		/// <summary>
		///  Wait for in array listed event messages
		/// </summary>
		/// <param name="syncArray">wait handles</param>
		/// <returns></returns> 
		protected EAsyncThreadWakeUpReason WaitForEvent( WaitHandle[] syncArray )
		{
			int signalledIndex;            
			return this.WaitForEvent( syncArray, 0, out signalledIndex );
		}

		protected EAsyncThreadWakeUpReason WaitForEvent( WaitHandle[] syncArray, int timeout, out int signalledIndex )
		{
			EAsyncThreadWakeUpReason ret_val= EAsyncThreadWakeUpReason.WakeUpTerminateThread;
			signalledIndex					= 0;

			int retWait;
			// A timeout of 0 or less waits without limit.
			if ( timeout > 0 )
			{
				retWait						= WaitHandle.WaitAny( syncArray, timeout, false );
			}
			else
			{
				retWait						= WaitHandle.WaitAny( syncArray );
			}


			// Fixed indices match BuildStandardSyncArray; in the WaitOnActionDone array index 3 is
			// the dummy event, so it also reads as the normal queue.
			switch ( retWait )  
			{
				// termination event signalled
				case 0:
					ret_val					= EAsyncThreadWakeUpReason.WakeUpTerminateThread;
					break;

				// queue event normal signalled
				case 3:
					ret_val					= EAsyncThreadWakeUpReason.WakeUpCommandNormal;
					this.DispatchCommand( EAsyncCallQueue.QueueNormal );
					break;
    
				// queue event above normal signalled
				case 2:
					ret_val					= EAsyncThreadWakeUpReason.WakeUpCommandAboveNormal;
					this.DispatchCommand( EAsyncCallQueue.QueueAboveNormal );
					break;

				// queue event high signalled
				case 1:
					ret_val					= EAsyncThreadWakeUpReason.WakeUpCommandHigh;
					this.DispatchCommand( EAsyncCallQueue.QueueHigh );
					break;
 				
				// timeout expired
				case WaitHandle.WaitTimeout:
					ret_val					= EAsyncThreadWakeUpReason.WakeUpTimeout;
                    				
					break;

				// sync object signalled, handle local event handles within processing thread
				default:
					ret_val					= EAsyncThreadWakeUpReason.WakeUpImplEvent;
					// Maps back to caller indices, e.g. WaitAny 6 with four fixed handles gives
					// index 2.
					retWait					-= QueueCount+1;

					// check for valid indices
					if ( retWait > syncArray.GetLength(0)-1 )
					{
						_Logger.Warn( String.Format( "unknown synchronization object index signalled: index={0}", retWait ) );
					}
					else
					{
						signalledIndex		= retWait;
					}
					break;
			}

			return ret_val;
		}

		#region implement thread loop

		/// <summary>
		/// Thread Main
		///  waits on the termination event and the command queue events and dispatches the queued
		///  commands until the termination event is signalled.
		/// </summary>
		protected override void ThreadMain()
		{
			// run thread loop until termination command is received
			bool wait						= true;
			while ( wait ) 
			{			         
				// we can only wait on standard win32 sync objects which are events,mutexes and semaphores
				// we have to take care of these objects and build an sync object array including also the
				// thread internal sync objects (command queue op event and the termination event)
				WaitHandle[] waitHandles	= this.BuildStandardSyncArray();

				if ( this.WaitForEvent( waitHandles ) == EAsyncThreadWakeUpReason.WakeUpTerminateThread ) 
				{				
					// leave thread loop
					wait					= false;
				}
			}
		}

		#endregion

		/// <summary>
		///  Dispatches incoming commands from the call queue
		/// </summary>
		protected void DispatchCommand( EAsyncCallQueue commandQueue )
		{
			Command command					= null;
			command							= this._CommandQueues[(int)commandQueue].RemoveHead();

			if ( command != null )
			{
				this.DispatchCommand( command );
			}
		}

		protected void DispatchCommand( Command command )
		{
			try
			{
				this._Context.DispatchCommand( command );
			}
			catch ( ExceptionCore e )
			{
				// Driver errors are passed to the waiting caller through the command; other
				// exceptions are logged and passed on wrapped in an ExceptionError.
				command.AttachException( e );
			}
			catch ( Exception e )
			{
				_Logger.Warn( "unhandled exception!", e );
				command.AttachException( new ExceptionError( e ) );
			}
		}
	}
}
