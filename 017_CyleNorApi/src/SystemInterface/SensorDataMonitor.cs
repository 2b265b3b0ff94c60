using System;
using System.Threading;
using log4net;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// Runs as thread and reads or receives changes of system variables, encapsulated in the _Context.
	/// </summary>
	internal class SensorDataMonitor : ThreadWork
	{
		private CSensorImplementation _Context;
		private int _UpdateInterval;

        /// <summary>
        /// initializes the monitor instance
        /// </summary>
        public SensorDataMonitor(string p_ThreadName, CSensorImplementation p_Context, int p_UpdateInterval)
            : base(p_ThreadName)
        {
            this._Context = p_Context;
            this._UpdateInterval = p_UpdateInterval;
        }

		/// <summary>
		/// operating method for the data monitor.
		/// </summary>
		protected override void ThreadMain()
		{
			bool l_Run = true;
			this._Context.Logger.Debug( "data monitor started");
			do 
			{
				// WaitAny returns 0 when the termination event fires and WaitHandle.WaitTimeout
				// when the interval passes, so each timeout triggers one poll.
				switch (
				System.Threading.WaitHandle.WaitAny(	new WaitHandle[] { this._TerminationEvent }, this._UpdateInterval)
					)
				{
					case 0:	// termination requested
						l_Run = false;
						this._Context.Logger.Info( "data monitor terminates upon request");
						break;
					default : 	// time out expired, we have to update
						try
						{
							this._UpdateData();
						}
						catch(Exception ex)
						{
							l_Run = false;
							this._Context.Logger.Error( "data monitor terminates with error!", ex);
						}
						break;
				}
			}while(l_Run);
			this._Context.Logger.Debug( "data monitor exited");
		}

        /// <summary>
        /// updates the context data
        /// </summary>
        private void _UpdateData()
        {
            SensorInterface l_Interface = (SensorInterface)this._Context.GetInterface();
            // Both requests are queued first and then awaited together, so one slow reply does not
            // delay sending the other.
            SyncObjArray l_UpdateList = new SyncObjArray();
            l_UpdateList.Add(l_Interface.GetBatteryState());
            l_UpdateList.Add(l_Interface.GetValue(EDataIdentifier.HTime));
            // Passing the termination event lets a stop request interrupt the wait for replies.
            l_UpdateList.Synchronize(this._TerminationEvent);
        }
    }
}
