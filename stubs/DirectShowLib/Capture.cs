// Stands in for DirectShowLib: the graph's event interfaces, the running-object-table entry, the device
// transport modes and analog video standards the capture core uses. DirectShow is a Windows host that this
// machine lacks: the stand-in graph (Graph.cs) raises one event of its own, EC_COMPLETE when its file sources
// (FileSource.cs) have all ended.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace DirectShowLib
{
    public interface IMediaEvent
    {
        int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);

        int WaitForCompletion(int msTimeout, out EventCode pEvCode);

        int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2);
    }

    public interface IMediaEventEx : IMediaEvent
    {
        int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
    }

    public partial class FilterGraph : IMediaEventEx
    {
        private const int E_ABORT = unchecked((int)0x80004004);
        private const int VFW_E_WRONG_STATE = unchecked((int)0x80040227);

        private readonly Queue<EventCode> events = new Queue<EventCode>();
        private IntPtr notifyWindow;
        private int notifyMessage;
        private IntPtr notifyData;
        private bool completed;

        /// <summary>Takes the next queued event, waiting up to the time given (-1 without end) for one to come.</summary>
        public int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout)
        {
            lEventCode = 0;
            lParam1 = IntPtr.Zero;
            lParam2 = IntPtr.Zero;
            lock (events)
            {
                var waited = Stopwatch.StartNew();
                while (events.Count == 0)
                {
                    int left = msTimeout < 0 ? Timeout.Infinite : msTimeout - (int)waited.ElapsedMilliseconds;
                    if ((msTimeout >= 0 && left <= 0) || !Monitor.Wait(events, left))
                    {
                        return E_ABORT;
                    }
                }

                lEventCode = events.Dequeue();
                return 0;
            }
        }

        /// <summary>
        /// A graph that isn't running has nothing to complete (wrong state); a running one waits until its file
        /// sources have all ended (EC_COMPLETE), it stops (wrong state) or the time is up (abort); -1 waits
        /// without end.
        /// </summary>
        public int WaitForCompletion(int msTimeout, out EventCode pEvCode)
        {
            pEvCode = 0;
            var waited = 0;
            while (state == FilterState.Running)
            {
                lock (events)
                {
                    if (completed)
                    {
                        pEvCode = EventCode.Complete;
                        return 0;
                    }
                }

                if (msTimeout >= 0 && waited >= msTimeout)
                {
                    return E_ABORT;
                }

                Thread.Sleep(10);
                waited += 10;
            }

            return VFW_E_WRONG_STATE;
        }

        public int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2)
        {
            return 0;
        }

        /// <summary>Keeps the window and message that each queued event is posted to (no window: none is posted).</summary>
        public int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData)
        {
            notifyWindow = hwnd;
            notifyMessage = lMsg;
            notifyData = lInstanceData;
            return 0;
        }

        /// <summary>
        /// Queues an event and posts the notify message to the window set, as DirectShow does, through Mono's
        /// WinForms message queue (its internal XplatUI.PostMessage: the window's thread takes it in its message loop).
        /// </summary>
        internal void Notify(EventCode code)
        {
            lock (events)
            {
                completed |= code == EventCode.Complete;
                events.Enqueue(code);
                Monitor.PulseAll(events);
            }

            IntPtr window = notifyWindow;
            var xplatUI = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            var msg = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.Msg");
            var post = xplatUI?.GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            if (window != IntPtr.Zero && post != null)
            {
                post.Invoke(null, new object[] { window, Enum.ToObject(msg, notifyMessage), IntPtr.Zero, notifyData });
            }
        }

        /// <summary>A file source has ended: once all the graph's have, EC_COMPLETE.</summary>
        private void SourceCompleted()
        {
            foreach (var f in filters.ToArray())
            {
                if (f.Value is FileSource source && !source.Ended)
                {
                    return;
                }
            }

            lock (events)
            {
                if (completed)
                {
                    return;
                }
            }

            Notify(EventCode.Complete);
        }

        /// <summary>A new run or seek completes anew.</summary>
        private void ClearCompletion()
        {
            lock (events)
            {
                completed = false;
                events.Clear();
            }
        }
    }

    /// <summary>
    /// Registers a graph in the running object table, where a graph viewer could find it; the stand-in
    /// holds the graph until disposed.
    /// </summary>
    public partial class DsROTEntry : IDisposable
    {
        public DsROTEntry(IFilterGraph graph)
        {
            Graph = graph;
        }

        public IFilterGraph Graph { get; private set; }

        public void Dispose()
        {
            Graph = null;
        }
    }

    /// <summary>Video control of a capture pin (still trigger, flip); the capture core only queries it.</summary>
    public interface IAMVideoControl
    {
    }

    /// <summary>Transport modes of an external device (a DV camcorder or deck); the stand-in's own values.</summary>
    public enum ExtTransportModes
    {
        Play,
        Stop,
        Freeze,
        FF,
        Rew,
        Record,
        RecordFreeze,
        Step,
        StepRev,
        PlayFastestFwd,
        PlaySlowestFwd,
        PlayFastestRev,
        PlaySlowestRev,
        PlaySlowFwd6,
        PlaySlowFwd5,
        PlaySlowFwd4,
        PlaySlowFwd3,
        PlaySlowFwd2,
        PlaySlowFwd1,
        PlayFastFwd1,
        PlayFastFwd2,
        PlayFastFwd3,
        PlayFastFwd4,
        PlayFastFwd5,
        PlayFastFwd6,
        PlaySlowRev6,
        PlaySlowRev5,
        PlaySlowRev4,
        PlaySlowRev3,
        PlaySlowRev2,
        PlaySlowRev1,
        PlayFastRev1,
        PlayFastRev2,
        PlayFastRev3,
        PlayFastRev4,
        PlayFastRev5,
        PlayFastRev6,
        RevPlay,
        ReverseFreeze,
    }

    /// <summary>Analog video standards, with the DirectShow SDK's values (008's VFTVTunerVideoFormat has the same).</summary>
    [Flags]
    public enum AnalogVideoStandard
    {
        None = 0x00000000,
        NTSC_M = 0x00000001,
        NTSC_M_J = 0x00000002,
        NTSC_433 = 0x00000004,
        PAL_B = 0x00000010,
        PAL_D = 0x00000020,
        PAL_G = 0x00000040,
        PAL_H = 0x00000080,
        PAL_I = 0x00000100,
        PAL_M = 0x00000200,
        PAL_N = 0x00000400,
        PAL_60 = 0x00000800,
        SECAM_B = 0x00001000,
        SECAM_D = 0x00002000,
        SECAM_G = 0x00004000,
        SECAM_H = 0x00008000,
        SECAM_K = 0x00010000,
        SECAM_K1 = 0x00020000,
        SECAM_L = 0x00040000,
        SECAM_L1 = 0x00080000,
        PAL_N_COMBO = 0x00100000,
    }
}

namespace DirectShowLib
{
    using System.Runtime.InteropServices.ComTypes;

    public enum Merit
    {
        DoNotUse = 0x200000,
        Unlikely = 0x400000,
        Normal = 0x600000,
        Preferred = 0x800000,
    }

    /// <summary>A pin medium a filter registers with; the capture code passes none.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class RegPinMedium
    {
        public Guid clsMedium;
        public int dw1;
        public int dw2;
    }

    public interface IErrorLog
    {
    }

    /// <summary>TV audio of a tuner (stereo, SAP); the capture code only holds it.</summary>
    public interface IAMTVAudio
    {
    }

    public interface IFilterMapper2
    {
        int EnumMatchingFilters(out IEnumMoniker ppEnum, int dwFlags, bool bExactMatch, Merit dwMerit, bool bInputNeeded, int cInputTypes, Guid[] pInputTypes, RegPinMedium pMedIn, DsGuid pPinCategoryIn, bool bRender, bool bOutputNeeded, int cOutputTypes, Guid[] pOutputTypes, RegPinMedium pMedOut, DsGuid pPinCategoryOut);
    }

    /// <summary>
    /// The filter mapper, which searches the registered filters by the media types of their pins. No
    /// filters are registered on this machine, so every search finds none.
    /// </summary>
    [Guid("cda42200-bd88-11d0-bd4e-00a0c911ce86")]
    public class FilterMapper2 : IFilterMapper2
    {
        public int EnumMatchingFilters(out IEnumMoniker ppEnum, int dwFlags, bool bExactMatch, Merit dwMerit, bool bInputNeeded, int cInputTypes, Guid[] pInputTypes, RegPinMedium pMedIn, DsGuid pPinCategoryIn, bool bRender, bool bOutputNeeded, int cOutputTypes, Guid[] pOutputTypes, RegPinMedium pMedOut, DsGuid pPinCategoryOut)
        {
            ppEnum = new NoMonikers();
            return 0;
        }

        private sealed class NoMonikers : IEnumMoniker
        {
            public int Next(int celt, IMoniker[] rgelt, IntPtr pceltFetched)
            {
                if (pceltFetched != IntPtr.Zero)
                {
                    Marshal.WriteInt32(pceltFetched, 0);
                }

                return 1;
            }

            public int Skip(int celt)
            {
                return 1;
            }

            public void Reset()
            {
            }

            public void Clone(out IEnumMoniker ppenum)
            {
                ppenum = new NoMonikers();
            }
        }
    }
}
