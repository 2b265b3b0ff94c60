/*
 * Raises a ConnectToLaser event with the parameter "AutoConnect" once user settings load. The
 * raise runs on a background thread, and Handle returns at once. A watcher thread gives the raise
 * five seconds and then aborts it.
 */
using System;
using System.Threading;
using Falcon.Core.Engine;
using Falcon.Core.Events;

namespace Falcon.Core.Actions
{
    public class AutoConnectToLaser : Handles<UserSettingsLoaded>
    {
        public void Handle(UserSettingsLoaded args)
        {
            var thread = new Thread(TimedPerform);
            thread.Start();
        }

        void TimedPerform()
        {
            var thread = new Thread(Perform);
            thread.Start();
            // Join returns after 5000 ms even if Perform is still running, and IsAlive then
            // decides whether to abort.
            thread.Join(5000);
            if (thread.IsAlive) thread.Abort();
        }
        void Perform()
        {
            try
            {
                DomainEvents.Raise(new ConnectToLaser {Parameters = "AutoConnect"});
            }
            catch (Exception e)
            {
                Console.WriteLine(e);                
            }                     
        }
    }
}
