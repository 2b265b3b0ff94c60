using System;
using System.Collections;
using System.Threading;

namespace CyleNor.Api.AsyncSubsystem
{
    /// <summary>
    /// A list that must hold only SyncObject instances. The indexer and the conversion to
    /// WaitHandle cast each element and throw on anything else.
    /// </summary>
    [Serializable]
    internal class SyncObjArray : ArrayList
    {
        public SyncObjArray()
            : base()
        {
        }

        public virtual void SignalCompletion()
        {
            for (int i = 0; i < Count; i++)
            {
                SyncObject syncObj = this[i];
                syncObj.SignalCompletion();
            }
        }
        
        public virtual void HasException()
        {
            for (int i = 0; i < Count; i++)
            {
                SyncObject syncObj = this[i];
                syncObj.HasException();
            }
        }

        public virtual void AttachException(ExceptionCore p_Ex)
        {
            for (int i = 0; i < Count; i++)
            {
                SyncObject syncObj = this[i];
                syncObj.AttachException(p_Ex);
            }
        }

        public override int Add(object p_ArrayElement)
        {
            return base.Add(p_ArrayElement);
        }

        /// <summary>
        /// Wait on all SyncObjs and dettect if any has raised an exception.
        /// </summary>
        public virtual void Synchronize()
        {
            // WaitHandle.WaitAll fails on an empty array, and on an STA thread it also fails when
            // given more than one handle.
            System.Threading.WaitHandle[] waitObjArray = this;
            WaitHandle.WaitAll(waitObjArray);
            HasException();
        }

        /// <summary>
        /// Synchronize with timeout
        /// </summary>
        /// <param name="p_Timeout">Timeout in ms</param>
        public virtual void Synchronize(uint p_Timeout)
        {
            System.Threading.WaitHandle[] waitObjArray = this;
            // The uint timeout is cast to int, so values above int.MaxValue become negative.
            if (WaitHandle.WaitAll(waitObjArray, (int)p_Timeout, false))
            {
                this.HasException();
            }
            else
            {
                throw new ExceptionTimeout();
            }
        }


        public virtual void Synchronize(ManualResetEvent p_TerminateEvent)
        {
            Synchronize(p_TerminateEvent, Timeout.Infinite);
        }

        /// <summary>
        /// Waits until all syncobjects are signalled
        /// Target is to get single exception and single response from these objects. 
        /// If one is lost, this function will wait for the rest of the objects to get
        /// signalled - if desired.
        /// </summary>
        /// <param name="p_TerminateEvent"></param>
        /// <param name="p_TimeoutMs"></param>
        public virtual void Synchronize(ManualResetEvent p_TerminateEvent, int p_TimeoutMs)
        {
            System.Threading.WaitHandle[] waitObjArray = this;
            WaitHandle[] waitObjList;
            // append termination event handle at the end of waitObjList
            waitObjList = new WaitHandle[Count + 1];
            int index = waitObjArray.Length;
            System.Array.Copy(waitObjArray, waitObjList, waitObjArray.Length);
            waitObjList[index] = p_TerminateEvent;
            int index2;
            do
            {
                index2 = WaitHandle.WaitAny(waitObjList, p_TimeoutMs, false);
                if (index2 != WaitHandle.WaitTimeout)
                {
                    this.HasException();
                }
                else
                {
                    throw new ExceptionTimeout();
                }
                // The handle that woke is removed so WaitAny does not keep returning it. For
                // example, with 3 objects plus the terminate event, the list shrinks from 4 to 3.
                waitObjList = RemoveOne(waitObjList, index2);
            } while (!p_TerminateEvent.WaitOne(0) && !(WaitHandle.WaitAll(waitObjArray, 0)));
        }

        /// <summary>
        /// Removes one element from an array.
        /// </summary>
        /// <param name="p_WaitHandles"></param>
        /// <param name="p_Index"></param>
        /// <returns></returns>
        private WaitHandle[] RemoveOne(WaitHandle[] p_WaitHandles, int p_Index)
        {
            // This copies the elements before and after p_Index. Removing the last index skips the
            // second copy.
            WaitHandle[] newArray = new WaitHandle[p_WaitHandles.Length - 1];
            Array.Copy(p_WaitHandles, newArray, p_Index);
            if (p_Index < newArray.Length)
            {
                Array.Copy(p_WaitHandles, p_Index + 1, newArray, p_Index, newArray.Length - p_Index);
            }
            return newArray;
        }

        public new SyncObject this[int p_Index]
        {
            get { return (SyncObject)base[p_Index]; }
            set { base[p_Index] = value; }
        }

        public static implicit operator WaitHandle[](SyncObjArray p_Array)
        {
            WaitHandle[] waitObjArray = new WaitHandle[p_Array.Count];
            for (int i = 0; i < p_Array.Count; i++)
            {
                SyncObject obj = p_Array[i];
                waitObjArray[i] = obj;
            }
            return waitObjArray;
        }
    }
}
