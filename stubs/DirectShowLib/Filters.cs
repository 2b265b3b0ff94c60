// Stands in for the DirectShow filters that the media SDK creates by class id, the Sample Grabber and the Null
// Renderer, and for the COM registration that creates them: plain managed filters whose pins connect and pass
// each buffer on to the pin they are connected to. The sample grabber hands every buffer to its callback
// (BufferCB) first; the null renderer drops what it gets. Nothing decodes or draws. FilterGraph enters these
// classes, and the stand-in filters of the assemblies that use this one, in the runtime's class-id table, as
// the COM registry does on Windows, so that creating them by class id (Type.GetTypeFromCLSID and
// Activator.CreateInstance) gives these classes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    /// <summary>
    /// A pin of a stand-in filter. An output pin sends buffers to the input pin it is connected to, which hands
    /// them to its filter.
    /// </summary>
    public class StandInPin : IPin
    {
        private const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
        private const int VFW_E_ALREADY_CONNECTED = unchecked((int)0x80040204);
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        private readonly IBaseFilter filter;
        private readonly string name;
        private readonly Func<IntPtr, int, long, int> receive;
        private IPin connected;
        private AMMediaType connectionType;

        public StandInPin(IBaseFilter filter, string name, PinDirection direction, AMMediaType preferredType = null, Func<IntPtr, int, long, int> receive = null)
        {
            this.filter = filter;
            this.name = name;
            this.dir = direction;
            this.PreferredType = preferredType;
            this.receive = receive;
        }

        public PinDirection dir { get; set; }

        /// <summary>The type an output pin offers when it connects.</summary>
        public AMMediaType PreferredType { get; set; }

        /// <summary>Told the type of each connection an input pin receives.</summary>
        public Action<AMMediaType> Connected { get; set; }

        /// <summary>
        /// Sends a buffer (start time in 100 ns units) to the connected input pin.
        /// </summary>
        public int Deliver(IntPtr buffer, int length, long startTime)
        {
            var peer = connected as StandInPin;
            return peer?.receive == null ? VFW_E_NOT_CONNECTED : peer.receive(buffer, length, startTime);
        }

        public int Connect(IPin pReceivePin, AMMediaType pmt)
        {
            if (connected != null)
            {
                return VFW_E_ALREADY_CONNECTED;
            }

            var type = pmt ?? PreferredType ?? new AMMediaType();
            int hr = pReceivePin.ReceiveConnection(this, type);
            if (hr >= 0)
            {
                connected = pReceivePin;
                connectionType = type;
            }

            return hr;
        }

        public int ReceiveConnection(IPin pReceivePin, AMMediaType pmt)
        {
            if (connected != null)
            {
                return VFW_E_ALREADY_CONNECTED;
            }

            connected = pReceivePin;
            connectionType = pmt;
            Connected?.Invoke(pmt);
            return 0;
        }

        public int Disconnect()
        {
            connected = null;
            connectionType = null;
            return 0;
        }

        public int ConnectedTo(out IPin ppPin)
        {
            ppPin = connected;
            return connected == null ? VFW_E_NOT_CONNECTED : 0;
        }

        /// <summary>
        /// Copies the connection type; the copy has its own format block, which the caller frees.
        /// </summary>
        public int ConnectionMediaType(AMMediaType pmt)
        {
            if (connectionType == null)
            {
                return VFW_E_NOT_CONNECTED;
            }

            CopyType(connectionType, pmt);
            return 0;
        }

        /// <summary>
        /// Copies a media type into <paramref name="copy"/>, with a format block of its own, which the caller frees.
        /// </summary>
        private static void CopyType(AMMediaType type, AMMediaType copy)
        {
            copy.majorType = type.majorType;
            copy.subType = type.subType;
            copy.fixedSizeSamples = type.fixedSizeSamples;
            copy.temporalCompression = type.temporalCompression;
            copy.sampleSize = type.sampleSize;
            copy.formatType = type.formatType;
            copy.formatSize = type.formatSize;
            copy.formatPtr = IntPtr.Zero;
            if (type.formatSize > 0 && type.formatPtr != IntPtr.Zero)
            {
                var format = new byte[type.formatSize];
                Marshal.Copy(type.formatPtr, format, 0, format.Length);
                copy.formatPtr = Marshal.AllocCoTaskMem(format.Length);
                Marshal.Copy(format, 0, copy.formatPtr, format.Length);
            }
        }

        public int QueryPinInfo(out PinInfo pInfo)
        {
            pInfo = new PinInfo { filter = filter, dir = dir, name = name };
            return 0;
        }

        public int QueryDirection(out PinDirection pPinDir)
        {
            pPinDir = dir;
            return 0;
        }

        public int QueryId(out string Id)
        {
            Id = name;
            return 0;
        }

        public int QueryAccept(AMMediaType pmt) => 0;

        /// <summary>
        /// An output pin offers the type it connects with (its preferred type) once it has one.
        /// </summary>
        public int EnumMediaTypes(out IEnumMediaTypes ppEnum)
        {
            ppEnum = PreferredType == null ? null : new TypeEnumerator(PreferredType, false);
            return ppEnum == null ? E_NOTIMPL : 0;
        }

        public int QueryInternalConnections(IntPtr ppPins, ref int nPin) => E_NOTIMPL;

        public int EndOfStream() => 0;

        public int BeginFlush() => 0;

        public int EndFlush() => 0;

        public int NewSegment(long tStart, long tStop, double dRate) => 0;

        public void Dispose()
        {
        }

        public void Clear(List<IntPtr> dllCache)
        {
        }

        /// <summary>
        /// Lists one media type, a copy each time it is fetched.
        /// </summary>
        private sealed class TypeEnumerator : IEnumMediaTypes
        {
            private readonly AMMediaType type;
            private bool done;

            public TypeEnumerator(AMMediaType type, bool done)
            {
                this.type = type;
                this.done = done;
            }

            public int Next(int cMediaTypes, AMMediaType[] ppMediaTypes, IntPtr pcFetched)
            {
                int fetched = 0;
                if (!done && cMediaTypes > 0)
                {
                    ppMediaTypes[0] = new AMMediaType();
                    CopyType(type, ppMediaTypes[0]);
                    fetched = 1;
                    done = true;
                }

                if (pcFetched != IntPtr.Zero)
                {
                    Marshal.WriteInt32(pcFetched, fetched);
                }

                return fetched == cMediaTypes ? 0 : 1;
            }

            public int Skip(int cMediaTypes)
            {
                done = done || cMediaTypes > 0;
                return 0;
            }

            public int Reset()
            {
                done = false;
                return 0;
            }

            public int Clone(out IEnumMediaTypes ppEnum)
            {
                ppEnum = new TypeEnumerator(type, done);
                return 0;
            }
        }
    }

    /// <summary>
    /// A stand-in filter: its pins, the graph it joined and its run state.
    /// </summary>
    public abstract class StandInFilter : IBaseFilter
    {
        protected readonly List<StandInPin> Pins = new List<StandInPin>();

        private IFilterGraph graph;
        private string name;
        private FilterState state = FilterState.Stopped;

        /// <summary>
        /// Enters the stand-in filters (every class with a class id derived from this one, in this assembly and
        /// those that reference it, loaded now or later) in the runtime's class-id table (Mono's
        /// RuntimeType.clsid_types), from which Type.GetTypeFromCLSID answers before it falls back to COM.
        /// </summary>
        internal static void RegisterClasses()
        {
            var field = typeof(Type).Assembly.GetType("System.RuntimeType")?.GetField("clsid_types", BindingFlags.NonPublic | BindingFlags.Static);
            if (field == null)
            {
                return;
            }

            var table = (Dictionary<Guid, Type>)field.GetValue(null) ?? new Dictionary<Guid, Type>();
            field.SetValue(null, table);
            AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => Register(table, e.LoadedAssembly);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Register(table, assembly);
            }
        }

        private static void Register(Dictionary<Guid, Type> table, Assembly assembly)
        {
            string own = typeof(StandInFilter).Assembly.GetName().Name;
            if (assembly != typeof(StandInFilter).Assembly && !Array.Exists(assembly.GetReferencedAssemblies(), a => a.Name == own))
            {
                return;
            }

            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }

            lock (table)
            {
                foreach (var type in types)
                {
                    if (type != null && !type.IsAbstract && typeof(StandInFilter).IsAssignableFrom(type) && type.IsDefined(typeof(GuidAttribute), false))
                    {
                        table[type.GUID] = type;
                    }
                }
            }
        }

        public int GetClassID(out Guid pClassID)
        {
            pClassID = GetType().GUID;
            return 0;
        }

        public virtual int Stop() => SetState(FilterState.Stopped);

        public virtual int Pause() => SetState(FilterState.Paused);

        public virtual int Run(long tStart) => SetState(FilterState.Running);

        public int GetState(int dwMilliSecsTimeout, out FilterState filtState)
        {
            filtState = state;
            return 0;
        }

        public int SetSyncSource(IReferenceClock pClock) => 0;

        public int GetSyncSource(out IReferenceClock pClock)
        {
            pClock = null;
            return 0;
        }

        public int EnumPins(out IEnumPins ppEnum)
        {
            ppEnum = new PinEnumerator(Pins, 0);
            return 0;
        }

        public int FindPin(string Id, out IPin ppPin)
        {
            ppPin = Pins.Find(p => p.QueryId(out string id) == 0 && id == Id);
            return ppPin == null ? unchecked((int)0x80040216) : 0;
        }

        public int QueryFilterInfo(out FilterInfo pInfo)
        {
            pInfo = new FilterInfo { achName = name, pGraph = graph };
            return 0;
        }

        public int JoinFilterGraph(IFilterGraph pGraph, string pName)
        {
            graph = pGraph;
            name = pName;
            return 0;
        }

        public int QueryVendorInfo(out string pVendorInfo)
        {
            pVendorInfo = null;
            return unchecked((int)0x80004001);
        }

        private int SetState(FilterState newState)
        {
            state = newState;
            return 0;
        }

        private sealed class PinEnumerator : IEnumPins
        {
            private readonly List<StandInPin> pins;
            private int position;

            public PinEnumerator(List<StandInPin> pins, int position)
            {
                this.pins = pins;
                this.position = position;
            }

            public int Next(int cPins, IPin[] ppPins, IntPtr pcFetched)
            {
                int fetched = 0;
                while (fetched < cPins && position < pins.Count)
                {
                    ppPins[fetched++] = pins[position++];
                }

                if (pcFetched != IntPtr.Zero)
                {
                    Marshal.WriteInt32(pcFetched, fetched);
                }

                return fetched == cPins ? 0 : 1;
            }

            public int Skip(int cPins)
            {
                position = Math.Min(pins.Count, position + cPins);
                return 0;
            }

            public int Reset()
            {
                position = 0;
                return 0;
            }

            public int Clone(out IEnumPins ppEnum)
            {
                ppEnum = new PinEnumerator(pins, position);
                return 0;
            }
        }
    }

    /// <summary>
    /// The Null Renderer: one input pin that drops what it receives.
    /// </summary>
    [Guid("C1F400A4-3F08-11D3-9F0B-006008039E37")]
    public class NullRenderer : StandInFilter
    {
        public NullRenderer()
        {
            Pins.Add(new StandInPin(this, "In", PinDirection.Input, null, (buffer, length, time) => 0));
        }
    }
}
