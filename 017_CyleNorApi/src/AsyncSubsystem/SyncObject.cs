using System;
using System.Threading;
using System.Text;                         
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.AsyncSubsystem
{
	/// <summary>
	/// Helper class for waiting on other asynchronously running or executed operations. An instance
	/// can be put into an array of SyncObject and is waited for using the Synchronize() method.
	/// </summary>
	public class SyncObject
	{
		/// <summary>
		/// Handlers receive the sender, the result and the exception captured at signal time; they
		/// run on the signalling thread, outside the lock.
		/// </summary>
		internal delegate void SignalledHandler( SyncObject p_Sender, object p_Result, Exception p_Exception );

		private SignalledHandler _Callback = null;

		internal event SignalledHandler SignalledEvent
		{
			add
			{
				SignalledHandler oldCallback; 
				// Lock-free subscribe: retry until no other thread swapped the delegate between
				// the read and the CompareExchange, so no concurrent add is lost.
				for (;;) 
				{
					oldCallback = this._Callback; 
					SignalledHandler newCallback = (SignalledHandler) Delegate.Combine(oldCallback, value); 
					if (object.ReferenceEquals(Interlocked.CompareExchange( ref this._Callback, newCallback, oldCallback), oldCallback)) 
					{
						break; 
					} 
				} 
			}
			remove
			{
				SignalledHandler oldCallback; 
				// Same retry loop as add; removing a handler that was never added leaves the list
				// unchanged.
				for (;;) 
				{
					oldCallback = this._Callback; 
					SignalledHandler newCallback = (SignalledHandler) Delegate.Remove(oldCallback, value); 
					if (object.ReferenceEquals(Interlocked.CompareExchange( ref this._Callback, newCallback, oldCallback), oldCallback)) 
					{
						break; 
					} 
				} 
			}
		}

		/// <summary>
		/// constructor, constructs a synchronization object that is optionally signalled initially
		/// </summary>
		internal SyncObject( bool p_Signalled ) 
		{
			_Signalled				= p_Signalled;
			_Exception				= null;
			// The event is created reset and then set, so an object built as signalled releases
			// waiters at once and IsSignalled agrees with it.
			_Evt					= new ManualResetEvent( false );
			if ( p_Signalled )
			{
				this._Evt.Set();
			}
		}

		/// <summary>
		/// default constructor, constructs an initially reset synchronization object
		/// </summary>
		internal SyncObject()
			: this( false )
		{ 
		}

		/// <summary>
		/// if an exception was attached to this object: throw this exception; this method always resets the exception
		/// </summary>
		public virtual void HasException()
		{
			Exception ex = null;

			lock ( this )
			{
				if ( _Exception != null )
				{
					// in case of exception, only get the exception, but not the result
					ex					= _Exception;
					// The exception is cleared before it is thrown, so only the first caller of
					// HasException or Synchronize sees it; later calls return normally.
					_Exception			= null;
					throw ex;
				}
			}
		}

		/// <summary>
		/// waits for completion of an asynchronously called operation without timeout
		/// </summary>
		/// <returns>the result of the asynchronously executed operation</returns>
		public virtual object Synchronize()
		{
			// wait on event
			_Evt.WaitOne();

			// check if an exception occurred
			this.HasException();

			return ResultObj;
		}

		/// <summary>
		/// waits for completion of an asynchronously called operation using a timeout
		/// </summary>
		/// <param name="p_TimeoutMs">Timeout value in ms</param>
		/// <exception cref="ExceptionTimeout">thrown, if the operation wasn't executed in time</exception>
		public virtual void Synchronize( int p_TimeoutMs )
		{
			// wait on event
			if ( _Evt.WaitOne( p_TimeoutMs, false ) )
			{				                    
				// check if an exception occurred
				this.HasException();
			}
			else
			{
				// After a timeout the attached exception is neither checked nor cleared, and a
				// later wait can still raise it.
				throw new ExceptionTimeout();
			}
		}

		public object Result
		{
			get
			{
				lock ( this )
				{
					return ResultObj;
				}				
			}
			internal set
			{
				lock ( this )
				{
					ResultObj					 = value;
				}
			}
		}

		public virtual bool HasResult()
		{
			bool ret_val;
			lock ( this )
			{
				// A null result counts as no result, so an operation that legitimately completes
				// with null reports false.
				ret_val = ResultObj != null;
			}
			return ret_val;
		}
		                                   
		public static implicit operator WaitHandle( SyncObject p_Right )
		{
			// Exposes the inner event so a SyncObject can be passed straight to WaitHandle.WaitAny
			// and similar calls.
			return p_Right._Evt;
		}

		/// <summary>
		/// builds a string of this instance
		/// </summary>
		/// <returns>A string representation of this instance</returns>
		public override string ToString()
		{
			StringBuilder buff = new StringBuilder( base.ToString() );
			buff.Append( String.Format( " signalled={0}" , _Signalled ) );

			return buff.ToString();
		}

		internal virtual object GetResultNoReset()
		{
			object ret_val;
			lock ( this )
			{
				ret_val					= ResultObj;
			}

			return ret_val;
		}

		internal virtual void AttachException( Exception p_Ex )
		{
			bool signal = false;
			lock ( this )
			{
				// Only the first exception is kept and signals completion; later ones are dropped
				// while it is still pending.
				if ( _Exception == null )
				{
					_Exception				= p_Ex;
					signal					= true;
				}
			}
			if ( signal )
			{
				this.SignalCompletion();
			}
		}

		internal virtual void SetResult( object p_Result )
		{
			this.Result					= p_Result;
		}

		internal bool IsSignalled
		{
			get
			{
				lock ( this )
				{
					return _Signalled;
				}
			}
		}

		internal void SignalCompletion()
		{
			Exception	ex;
			object		result;
			lock ( this )
			{
				ex						= _Exception;
				result					= ResultObj;
				_Signalled				= true;
				this._Evt.Set();
			}
			// The callback is read after the lock is released, so a handler added after the read
			// is not called for this completion.
			if ( this._Callback != null )
			{
				this._Callback.Invoke( this, result, ex );
			}
		}

		internal virtual void SignalCompletion( object p_Result )
		{
			lock ( this )
			{
				// The result is stored before signalling, so a woken waiter always reads the new
				// value.
				ResultObj				= p_Result;
			}
			this.SignalCompletion();
		}

		internal virtual void ResetCompletion()
		{
			lock( this )
			{
				_Signalled				= false;
				// Only the flag and the event are reset; the result and any pending exception stay
				// until overwritten or read.
				this._Evt.Reset();
			}
		}

		/// <summary>
		/// If the object was signalled with an exception, this was stored within this #Exception object.
		/// Calling #HasException will throw this exception.
		/// </summary>
		private Exception	_Exception;
		protected readonly ManualResetEvent	_Evt;
		private bool		_Signalled;
		protected object	ResultObj;

	}

	/// <summary>
	/// Generic helper class for waiting on an operation with a return value. Instances of this class can be put into an array.
	/// e.g SyncObject of Int32 returns an Int32 value after synchronisation
	/// </summary>
	public class SyncObject<T>:SyncObject
	{
		/// <summary>
		/// default constructor, constructs an initially reset synchronization object
		/// </summary>
		internal SyncObject()
			: this( false )
		{
		}

		/// <summary>
		/// This property is used to retieve the result of the asynchronously executed command. This is a typed version of the base class Result methor to be more convenient.
		/// </summary>
		public new T Result
		{
			get
			{
				lock ( this )
				{
					return _TypedResult;
				}
			}			
			set
			{
				lock ( this )
				{
					// Both fields are set so the untyped Result and HasResult stay in step with
					// the typed value.
					this.ResultObj			= value;					
					_TypedResult			= value;
				}
			}
		}

		internal SyncObject( bool p_Signalled )
			: base( p_Signalled )
		{
		}

		internal override void SignalCompletion( object p_Result )
		{
			lock ( this )
			{
				ResultObj				= p_Result;
				// The cast throws InvalidCastException if p_Result is not a T; ResultObj is
				// already overwritten by then and nothing is signalled.
				_TypedResult			= (T)p_Result;
			}
			this.SignalCompletion();
		}

		/// <summary>
		/// signals the completion of an synchronization object for which a result value is expected
		/// </summary>
		/// <param name="p_Result">the result value to pass</param>
		public virtual void SignalCompletion( T p_Result )
		{
			lock ( this )
			{
				ResultObj				= p_Result;
				_TypedResult			= p_Result;
			}
			this.SignalCompletion();
		}

		/// <summary>
		/// waits for completion of an asynchronously called operation without timeout
		/// </summary>
		/// <returns>the result of the asynchronously executed operation</returns>
		public new T Synchronize()
		{
			// wait on event
			_Evt.WaitOne();

			// check if an exception occurred
			this.HasException();

			return _TypedResult;
		}

		/// <summary>
		/// waits for completion of an asynchronously called operation using a timeout
		/// </summary>
		/// <param name="p_TimeoutMs">Timeout value in ms</param>
		/// <exception cref="ExceptionTimeout">thrown, if the operation wasn't executed in time</exception>
		/// <returns>the result of the asynchronously executed operation</returns>
		public new T Synchronize( int p_TimeoutMs )
		{
			// wait on event
			if ( _Evt.WaitOne( p_TimeoutMs, false ) )
			{
				// check if an exception occurred
				this.HasException();
			}
			else
			{
				throw new ExceptionTimeout();
			}

			return _TypedResult;
		}

		private T _TypedResult;	        
	}
}
