using System;
using System.Collections;
using System.Threading;

namespace CyleNor.Api.AsyncSubsystem
{
    /// <summary>
    /// Basic command queue
    /// </summary>
    internal class CommandQueue
    {
        /// <summary>
        /// The queue is kept in FIFO order. AddTail appends at the end and RemoveHead takes index
        /// 0.
        /// </summary>
        private ArrayList     _Commands;          // Packed array containing the queue. Head is 0
        private ManualResetEvent   _QueueEvent;        // Signaled if the queue isn't empty.
        private bool               _Suspended;         // TRUE if semaphore empty
        private EAsyncCallQueue    _QueueType;         // determines priority of queue.

        public CommandQueue(EAsyncCallQueue queueType)
        {
            _QueueType = queueType;
            _Commands = new ArrayList();
            _QueueEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// Adds a command to tail of the queue.
        /// </summary>
        /// <param name="command">Command to add.</param>
        public void AddTail(Command command, bool uniqCommand)
        {
            lock (this)
            {
                if (!uniqCommand || IsUniq(command))
                {
                    _Commands.Add(command);

                    if (!_Suspended)
                    {
                        _QueueEvent.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Compares exact runtime types only, so a subclass counts as a different command. The
        /// caller must already hold the lock.
        /// </summary>
        private bool IsUniq(Command command)
        {
            Type commandtype = command.GetType();
            for (int i = 0; i < _Commands.Count; i++)
            {
                if (_Commands[i].GetType().Equals(commandtype))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes a command from head of the queue.
        /// </summary>
        /// <returns></returns>
        public Command RemoveHead()
        {
            // The event is reset before the last item is taken, so an empty queue is never
            // reported as ready. An empty queue returns null.
            lock (this)
            {
                if (_Commands.Count == 0)
                {
                    _QueueEvent.Reset();
                    return null;
                }
                if (_Commands.Count == 1)
                {
                    _QueueEvent.Reset();
                }
                Command commandpom = (Command)_Commands[0];
                _Commands.RemoveAt(0);
                return commandpom;
            }
        }

        /// <summary>
        /// Restarts the scan after each removal because RemoveAt shifts the indexes. Every queued
        /// command of exactly this type is removed.
        /// </summary>
        public void SkipCommand(Type commandType)
        {
            lock (this)
            {
                bool loop;
                int count;
                do
                {
                    loop = false;
                    for (count = 0; count < _Commands.Count; count++)
                    {
                        if (_Commands[count].GetType().Equals(commandType))
                        {
                            _Commands.RemoveAt(count);
                            loop = true;
                            break;
                        }
                    }
                } while (loop);
                // If commands remain, the event is left as it was, so a suspended queue stays
                // unsignalled.
                if (_Commands.Count == 0)
                {
                    _QueueEvent.Reset();
                }
            }
        }


        /// <summary>
        /// Returns a event that is signaled if queue is not empty.
        /// </summary>
        /// <returns></returns>
        public ManualResetEvent GetEvent()
        {
            return _QueueEvent;
        }

        /// <summary>
        /// Removes all commands and resets event.
        /// </summary>
        public void Flush()
        {
            // Flush also lifts a suspension, so the queue accepts and signals new commands
            // immediately.
            lock (this)
            {
                _Suspended = false;
                _Commands.Clear();
                _QueueEvent.Reset();
            }
        }

        public void Resume()
        {
            lock (this)
            {
                _Suspended = false;
                if (_Commands.Count > 0)
                {
                    _QueueEvent.Set();
                }
            }
        }

        /// <summary>
        /// The event is not reset here. A queue that was already signalled stays ready until
        /// RemoveHead drains it.
        /// </summary>
        public void Suspend()
        {
            lock (this)
            {
                _Suspended = true;
            }
        }
    }
}
