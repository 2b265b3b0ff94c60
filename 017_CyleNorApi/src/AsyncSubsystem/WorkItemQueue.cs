/*
 * Runs named callbacks one at a time, in the order they were queued, on a dedicated worker thread.
 * Callers add items to _WorkItems and post an execute, flush or terminate command to _Commands,
 * setting _CommandSignal; ThreadMain takes the commands in order and acts on each. Each execute
 * command runs at most one item, so after a flush the leftover execute commands find nothing to
 * run. A callback that throws is logged and then passed to the error callback given at
 * construction. Shutdown posts terminate and joins the thread, and items queued after that are
 * only logged as warnings.
 */
using System;
using System.Threading;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Logging;
using System.Collections.Generic;

namespace CyleNor.Api.AsyncSubsystem
{
	internal class WorkItemQueue : ThreadWork, IWorkItemQueue
	{
		/// <summary>
		/// Holds a callback with its parameter and its owning queue; Execute catches every
		/// exception, so a failing callback does not end the worker loop.
		/// </summary>
		private class CWorkItem
		{
			private string							_Name;
			private WaitCallback					_Callback;
			private object							_Parameter;
			private WorkItemQueue					_Queue;

			public string Name
			{
				get
				{
					return _Name;
				}
			}

			public CWorkItem( string p_Name, WaitCallback p_Callback, object p_Parameter, WorkItemQueue p_Queue )
			{
				_Name								= p_Name;
				_Callback							= p_Callback;
				_Parameter							= p_Parameter;
				_Queue								= p_Queue;
			}

			public void Execute()
			{
				try
				{
					_Callback.Invoke( _Parameter );
				}
				catch ( Exception ex )
				{
					_Queue._Logger.Error( string.Format( "Work item {0} on queue {1} failed", _Name, _Queue.Name ), ex );
					HandleError( ex );
				}
			}

			/// <summary>
			/// An exception thrown by the error callback itself is logged and swallowed, for the
			/// same reason.
			/// </summary>
			private void HandleError( Exception p_Exception )
			{
				if ( _Queue._ErrorCallback != null )
				{
					try
					{
						_Queue._ErrorCallback.Invoke( _Name, p_Exception );
					}
					catch ( Exception e )
					{
						_Queue._Logger.Error( string.Format( "Work item {0} on queue {1} failed to handle an error", _Name, _Queue.Name ), e );
					}
				}
			}
		}

		private enum ECommand
		{
			none,
			execute,
			terminate,
			flush
		}

		private List<CWorkItem>					_WorkItems;
		private List<ECommand>					_Commands;
		/// <summary>
		/// Manual-reset: SendCommand sets it, and WaitForCommand resets it after taking a command.
		/// </summary>
		private ManualResetEvent				_CommandSignal;
		private bool							_IsRunning;
		private ErrorCallbackDelegate			_ErrorCallback;
		/// <summary>
		/// Non-null only while ExecuteNextItem is running an item on the worker thread.
		/// </summary>
		private CWorkItem						_RunningItem;
		private CyleNor.Api.Logging.ILog				_Logger;

		public bool IsWorkItemRunning
		{
			get
			{
				lock ( this )
				{
					return _RunningItem != null;
				}
			}
		}

		public string RunningItemName
		{
			get
			{
				return _RunningItem.Name;
			}
		}

		private bool IsRunning
		{
			get
			{
				lock ( this )
				{
					return _IsRunning;
				}
			}
			set
			{
				lock ( this )
				{
					_IsRunning						= value;
				}
			}
		}

		public WorkItemQueue( string p_QueueName, ErrorCallbackDelegate p_ErrorCallback, CyleNor.Api.Logging.ILog p_Logger )
			: base( p_QueueName + ".WorkItemQueue" )
		{
			_Logger								= p_Logger;
			_WorkItems							= new List<CWorkItem>();
			_Commands							= new List<ECommand>();
			_CommandSignal						= new ManualResetEvent( false );
			_ErrorCallback						= p_ErrorCallback;
			Start();
			_IsRunning							= true;
		}
		
		public void QueueWorkItem( string p_Name, WaitCallback p_Callback, object p_Parameter )
		{
			CWorkItem workItem;
			string message;

			lock ( this )
			{
				if ( _IsRunning )
				{
					// Runs under the lock, so the pending list cannot change while it is logged;
					// the count it reports leaves out the item being added.
					if ( IsWorkItemRunning )
					{
						LogPendingItems();
					}
					workItem							= new CWorkItem( p_Name, p_Callback, p_Parameter, this );
					_WorkItems.Add( workItem );
					SendCommand( ECommand.execute );
				}
				else
				{
					message							= string.Format( "Work item {0} added to work item queue {1}, which is not running", p_Name, Name );
					_Logger.Warn( message );
				}
			}

		}

		public void Flush()
		{
			SendCommand( ECommand.flush );
		}

		public void Shutdown()
		{
			if ( IsRunning )
			{
				// Cleared before terminate is posted, so QueueWorkItem rejects new items from here
				// on. Items queued earlier still run, because their execute commands come before
				// terminate in _Commands.
				IsRunning							= false;
				SendCommand( ECommand.terminate );
				this.Terminate();
			}
		}

		private void SendCommand( ECommand p_Command )
		{
			lock ( this )
			{
				_Commands.Add( p_Command );
				_CommandSignal.Set();
			}
		}

		protected override void ThreadMain()
		{
			bool terminated						= false;
			do
			{
				ECommand command					= WaitForCommand();
				switch ( command )
				{
					case ECommand.flush:
						FlushAllQueuedItems();
						break;
					case ECommand.execute:
						ExecuteNextItem();
						break;
					case ECommand.terminate:
						terminated						= true;
						break;
					case ECommand.none:
						break;
					default:
						break;
				}
			} while ( terminated == false );
		}

		/// <summary>
		/// Blocks only when no command is pending. Example: three execute commands posted together
		/// are taken on three calls without waiting, because GetCommand is checked before WaitOne.
		/// If none is still returned after the wait, ThreadMain ignores it and calls again.
		/// </summary>
		private ECommand WaitForCommand()
		{
			ECommand command					= GetCommand();

			if ( command == ECommand.none )
			{
				_CommandSignal.WaitOne();
				command= GetCommand();
			}
			_CommandSignal.Reset();

			return command;
		}

		private void ExecuteNextItem()
		{
			// After a flush, execute commands remain while the list is empty, so nextItem is null
			// and the command is skipped.
			CWorkItem nextItem					= GetNextWorkItem();
			if ( nextItem == null )
			{
				return;
			}
			// Brackets the callback, so IsWorkItemRunning is true only while Execute runs.
			SetRunningItem( nextItem );
			nextItem.Execute();
			SetRunningItem( null );
		}

		private ECommand GetCommand()
		{
			ECommand ret_val;
			lock ( this )
			{
				ret_val							= ECommand.none;
				if ( _Commands.Count > 0 )
				{
					ret_val							= _Commands[0];
					_Commands.RemoveAt( 0 );
				}
			}
			return ret_val;
		}

		private CWorkItem GetNextWorkItem()
		{
			CWorkItem ret_val;
			lock ( this )
			{
				ret_val							= null;
				if ( _WorkItems.Count > 0 )
				{
					ret_val							= _WorkItems[0];
					_WorkItems.RemoveAt( 0 );
				}
			}
			return ret_val;
		}

		private void SetRunningItem( CWorkItem p_WorkItem )
		{
			lock ( this )
			{
				_RunningItem						= p_WorkItem;
			}
		}

		/// <summary>
		/// Drops only pending items: the item already running finishes, and execute commands still
		/// in _Commands become no-ops.
		/// </summary>
		private void FlushAllQueuedItems()
		{
			lock ( this )
			{
				_WorkItems.Clear();
			}
		}

		private void LogPendingItems()
		{
			// Called with the lock held from QueueWorkItem, which has already checked that
			// _RunningItem is not null.
			LogWarn( string.Format( "Work item queue {0}: item {1} still running! {2} items pending", Name, _RunningItem.Name, _WorkItems.Count ) );
			foreach ( CWorkItem item in _WorkItems )
			{
				LogDebug( "..." + item.Name );
			}
		}

		private void LogDebug( string p_Message )
		{
			if ( _Logger != null )
			{
				_Logger.Debug( p_Message );
			}
		}

		private void LogWarn( string p_Message )
		{
			if ( _Logger != null )
			{
				_Logger.Warn( p_Message );
			}
		}
	}
}
