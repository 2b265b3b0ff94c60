// Stands in for DirectShow Editing Services (qedit.dll: the timeline, its groups, compositions, tracks, sources,
// effects and transitions, the property setter and the render engine). The timeline objects keep what they are
// given (children, times, media names, sub-object ids, properties) and give it back; the render engine keeps its
// timeline and makes a graph with one output pin per group, of the group's media type. Nothing is decoded or
// rendered: Editing Services are a Windows host that this machine lacks, so when that graph runs its group outputs
// send nothing and end at once, and the graph gets EC_COMPLETE (as when a timeline has been sent through). Only
// the members the media SDK calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace DirectShowLib.DES
{
    public enum TimelineMajorType
    {
        None = 0,
        Composite = 1,
        Track = 2,
        Source = 4,
        Transition = 8,
        Effect = 16,
        Group = 128,
    }

    public enum ConnectFDynamic
    {
        None = 0,
        Sources = 1,
        Effects = 2,
    }

    public enum ResizeFlags
    {
        Stretch = 0,
        Crop = 1,
        PreserveAspectRatio = 2,
        PreserveAspectRatioNoLetterBox = 3,
    }

    public enum Dexterf
    {
        Jump = 0,
        Interpolate = 1,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DexterParam
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        public int dispID;
        public int nValues;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct DexterValue
    {
        [MarshalAs(UnmanagedType.Struct)]
        public object v;
        public long rt;
        public Dexterf dwInterp;
    }

    public interface IAMSetErrorLog
    {
        [PreserveSig]
        int put_ErrorLog(IAMErrorLog pLog);
    }

    public interface IPropertySetter
    {
        [PreserveSig]
        int AddProp(DexterParam Param, [In, MarshalAs(UnmanagedType.LPArray)] DexterValue[] paValue);
    }

    public interface IAMTimeline
    {
        [PreserveSig]
        int CreateEmptyNode(out IAMTimelineObj ppObj, TimelineMajorType Type);

        [PreserveSig]
        int AddGroup(IAMTimelineObj pGroup);

        [PreserveSig]
        int GetGroup(out IAMTimelineObj ppGroup, int WhichGroup);

        [PreserveSig]
        int GetGroupCount(out int pCount);

        [PreserveSig]
        int ClearAllGroups();

        [PreserveSig]
        int GetDuration(out long pDuration);

        [PreserveSig]
        int SetDefaultFPS(double FPS);
    }

    public interface IAMTimelineObj
    {
        [PreserveSig]
        int GetStartStop(out long pStart, out long pStop);

        [PreserveSig]
        int SetStartStop(long Start, long Stop);

        [PreserveSig]
        int SetPropertySetter(IPropertySetter newVal);

        [PreserveSig]
        int SetSubObjectGUID(Guid newVal);

        [PreserveSig]
        int GetTimelineType(out TimelineMajorType pVal);
    }

    public interface IAMTimelineGroup
    {
        [PreserveSig]
        int SetMediaType([In, MarshalAs(UnmanagedType.LPStruct)] AMMediaType __MIDL__IAMTimelineGroup0000);

        [PreserveSig]
        int SetOutputFPS(double FPS);

        [PreserveSig]
        int SetPreviewMode([MarshalAs(UnmanagedType.Bool)] bool fPreview);
    }

    public interface IAMTimelineComp
    {
        [PreserveSig]
        int VTrackInsBefore(IAMTimelineObj pVirtualTrack, int Priority);
    }

    public interface IAMTimelineTrack
    {
        [PreserveSig]
        int SrcAdd(IAMTimelineObj pSource);
    }

    public interface IAMTimelineSrc
    {
        [PreserveSig]
        int SetMediaTimes(long Start, long Stop);

        [PreserveSig]
        int SetMediaName([MarshalAs(UnmanagedType.BStr)] string newVal);

        [PreserveSig]
        int SetStreamNumber(int Val);

        [PreserveSig]
        int SetStretchMode(ResizeFlags dwStretchMode);

        [PreserveSig]
        int SetDefaultFPS(double FPS);
    }

    public interface IAMTimelineEffectable
    {
        [PreserveSig]
        int EffectInsBefore(IAMTimelineObj pFX, int priority);
    }

    public interface IAMTimelineTransable
    {
        [PreserveSig]
        int TransAdd(IAMTimelineObj pTrans);
    }

    public interface IAMTimelineTrans
    {
        [PreserveSig]
        int SetSwapInputs([MarshalAs(UnmanagedType.Bool)] bool pVal);
    }

    public interface IRenderEngine
    {
        [PreserveSig]
        int SetTimelineObject(IAMTimeline pTimeline);

        [PreserveSig]
        int GetFilterGraph(out IGraphBuilder ppFG);

        [PreserveSig]
        int GetGroupOutputPin(int Group, out IPin ppRenderPin);

        [PreserveSig]
        int ScrapIt();

        [PreserveSig]
        int ConnectFrontEnd();

        [PreserveSig]
        int SetDynamicReconnectLevel(ConnectFDynamic Level);
    }

    public interface IRenderEngine2
    {
        [PreserveSig]
        int SetResizerGUID(Guid ResizerGuid);
    }

    /// <summary>
    /// A timeline: its groups, default frame rate and the error log it reports to.
    /// </summary>
    [Guid("78530b75-61f9-11d2-8cad-00a024580902")]
    public class AMTimeline : IAMTimeline, IAMSetErrorLog
    {
        private const int E_INVALIDARG = unchecked((int)0x80070057);

        private readonly List<IAMTimelineObj> groups = new List<IAMTimelineObj>();

        public double DefaultFPS { get; private set; } = 15;

        public IAMErrorLog ErrorLog { get; private set; }

        public int CreateEmptyNode(out IAMTimelineObj ppObj, TimelineMajorType Type)
        {
            switch (Type)
            {
                case TimelineMajorType.Group:
                    ppObj = new AMTimelineGroup(this);
                    break;
                case TimelineMajorType.Composite:
                    ppObj = new AMTimelineComp(Type);
                    break;
                case TimelineMajorType.Track:
                    ppObj = new AMTimelineTrack();
                    break;
                case TimelineMajorType.Source:
                    ppObj = new AMTimelineSrc();
                    break;
                case TimelineMajorType.Effect:
                case TimelineMajorType.Transition:
                    ppObj = new AMTimelineFX(Type);
                    break;
                default:
                    ppObj = null;
                    return E_INVALIDARG;
            }

            return 0;
        }

        public int AddGroup(IAMTimelineObj pGroup)
        {
            if (!(pGroup is AMTimelineGroup))
            {
                return E_INVALIDARG;
            }

            groups.Add(pGroup);
            return 0;
        }

        public int GetGroup(out IAMTimelineObj ppGroup, int WhichGroup)
        {
            ppGroup = WhichGroup >= 0 && WhichGroup < groups.Count ? groups[WhichGroup] : null;
            return ppGroup == null ? E_INVALIDARG : 0;
        }

        public int GetGroupCount(out int pCount)
        {
            pCount = groups.Count;
            return 0;
        }

        public int ClearAllGroups()
        {
            groups.Clear();
            return 0;
        }

        /// <summary>
        /// The end of the latest object in any group, in 100 ns units.
        /// </summary>
        public int GetDuration(out long pDuration)
        {
            pDuration = 0;
            foreach (AMTimelineObj group in groups)
            {
                pDuration = Math.Max(pDuration, group.End);
            }

            return 0;
        }

        public int SetDefaultFPS(double FPS)
        {
            DefaultFPS = FPS;
            return 0;
        }

        public int put_ErrorLog(IAMErrorLog pLog)
        {
            ErrorLog = pLog;
            return 0;
        }
    }

    /// <summary>
    /// What every timeline object keeps: start and stop, sub-object id, property setter and its children.
    /// </summary>
    public abstract class AMTimelineObj : IAMTimelineObj, IAMTimelineEffectable
    {
        protected AMTimelineObj(TimelineMajorType type)
        {
            Type = type;
        }

        public TimelineMajorType Type { get; }

        public long Start { get; private set; }

        public long Stop { get; private set; }

        public Guid SubObjectGUID { get; private set; }

        public IPropertySetter PropertySetter { get; private set; }

        /// <summary>Effects in priority order.</summary>
        public List<IAMTimelineObj> Effects { get; } = new List<IAMTimelineObj>();

        /// <summary>Tracks and compositions (for groups and compositions), sources (for tracks), in order.</summary>
        public List<IAMTimelineObj> Children { get; } = new List<IAMTimelineObj>();

        /// <summary>Transitions in the order added.</summary>
        public List<IAMTimelineObj> Transitions { get; } = new List<IAMTimelineObj>();

        /// <summary>The end of this object or of the latest child, in 100 ns units.</summary>
        public long End
        {
            get
            {
                long end = Stop;
                foreach (AMTimelineObj child in Children)
                {
                    end = Math.Max(end, child.End);
                }

                return end;
            }
        }

        public int GetStartStop(out long pStart, out long pStop)
        {
            pStart = Start;
            pStop = Stop;
            return 0;
        }

        public int SetStartStop(long Start, long Stop)
        {
            this.Start = Start;
            this.Stop = Stop;
            return 0;
        }

        public int SetPropertySetter(IPropertySetter newVal)
        {
            PropertySetter = newVal;
            return 0;
        }

        public int SetSubObjectGUID(Guid newVal)
        {
            SubObjectGUID = newVal;
            return 0;
        }

        public int GetTimelineType(out TimelineMajorType pVal)
        {
            pVal = Type;
            return 0;
        }

        public int EffectInsBefore(IAMTimelineObj pFX, int priority)
        {
            Effects.Insert(priority < 0 || priority > Effects.Count ? Effects.Count : priority, pFX);
            return 0;
        }
    }

    /// <summary>
    /// A composition: virtual tracks in priority order, and transitions.
    /// </summary>
    public class AMTimelineComp : AMTimelineObj, IAMTimelineComp, IAMTimelineTransable
    {
        public AMTimelineComp(TimelineMajorType type)
            : base(type)
        {
        }

        public int VTrackInsBefore(IAMTimelineObj pVirtualTrack, int Priority)
        {
            Children.Insert(Priority < 0 || Priority > Children.Count ? Children.Count : Priority, pVirtualTrack);
            return 0;
        }

        public int TransAdd(IAMTimelineObj pTrans)
        {
            Transitions.Add(pTrans);
            return 0;
        }
    }

    /// <summary>
    /// A group: a composition with the output media type, frame rate and preview mode.
    /// </summary>
    public class AMTimelineGroup : AMTimelineComp, IAMTimelineGroup
    {
        public AMTimelineGroup(AMTimeline timeline)
            : base(TimelineMajorType.Group)
        {
            Timeline = timeline;
        }

        public AMTimeline Timeline { get; }

        public AMMediaType MediaType { get; private set; }

        public double OutputFPS { get; private set; }

        public bool PreviewMode { get; private set; } = true;

        public int SetMediaType(AMMediaType mt)
        {
            MediaType = mt;
            return 0;
        }

        public int SetOutputFPS(double FPS)
        {
            OutputFPS = FPS;
            return 0;
        }

        public int SetPreviewMode(bool fPreview)
        {
            PreviewMode = fPreview;
            return 0;
        }
    }

    /// <summary>
    /// A track: its sources in the order added, and transitions.
    /// </summary>
    public class AMTimelineTrack : AMTimelineComp, IAMTimelineTrack
    {
        public AMTimelineTrack()
            : base(TimelineMajorType.Track)
        {
        }

        public int SrcAdd(IAMTimelineObj pSource)
        {
            Children.Add(pSource);
            return 0;
        }
    }

    /// <summary>
    /// A source clip: file, stream, times in the file and stretch mode.
    /// </summary>
    public class AMTimelineSrc : AMTimelineObj, IAMTimelineSrc
    {
        public AMTimelineSrc()
            : base(TimelineMajorType.Source)
        {
        }

        public string MediaName { get; private set; }

        public long MediaStart { get; private set; }

        public long MediaStop { get; private set; }

        public int StreamNumber { get; private set; }

        public ResizeFlags StretchMode { get; private set; }

        /// <summary>The frame rate a source without one (a still image) plays at; 0: the timeline's.</summary>
        public double DefaultFPS { get; private set; }

        public int SetMediaTimes(long Start, long Stop)
        {
            MediaStart = Start;
            MediaStop = Stop;
            return 0;
        }

        public int SetMediaName(string newVal)
        {
            MediaName = newVal;
            return 0;
        }

        public int SetStreamNumber(int Val)
        {
            StreamNumber = Val;
            return 0;
        }

        public int SetStretchMode(ResizeFlags dwStretchMode)
        {
            StretchMode = dwStretchMode;
            return 0;
        }

        public int SetDefaultFPS(double FPS)
        {
            DefaultFPS = FPS;
            return 0;
        }
    }

    /// <summary>
    /// An effect or a transition: the DirectX transform's id (sub-object) and, for a transition, swapped inputs.
    /// </summary>
    public class AMTimelineFX : AMTimelineObj, IAMTimelineTrans
    {
        public AMTimelineFX(TimelineMajorType type)
            : base(type)
        {
        }

        public bool SwapInputs { get; private set; }

        public int SetSwapInputs(bool pVal)
        {
            SwapInputs = pVal;
            return 0;
        }
    }

    /// <summary>
    /// The volume envelope effect an audio track's fade is made of (its class id is the effect's sub-object id).
    /// </summary>
    [Guid("fd501041-8ebe-11ce-8183-00aa00577da1")]
    public class EffectVolume
    {
    }

    /// <summary>
    /// Keeps the properties given to an effect or transition, each with its values over time.
    /// </summary>
    [Guid("adf95821-dedc-11d2-b8bd-00a0c95ca597")]
    public class PropertySetter : IPropertySetter
    {
        public List<KeyValuePair<DexterParam, DexterValue[]>> Properties { get; } = new List<KeyValuePair<DexterParam, DexterValue[]>>();

        public int AddProp(DexterParam Param, DexterValue[] paValue)
        {
            Properties.Add(new KeyValuePair<DexterParam, DexterValue[]>(Param, paValue));
            return 0;
        }
    }

    /// <summary>
    /// The render engine: keeps its timeline; ConnectFrontEnd makes a graph holding one output filter per group,
    /// whose pin offers the group's media type. Nothing is rendered.
    /// </summary>
    [Guid("64d8a8e0-80a2-11d2-8cf3-00a0c9441e20")]
    public class RenderEngine : IRenderEngine, IRenderEngine2
    {
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int VFW_E_RENDER_ENGINE_IS_BROKEN = unchecked((int)0x80040201);

        private readonly List<GroupOutputFilter> outputs = new List<GroupOutputFilter>();
        private IGraphBuilder graph;
        private AMTimeline timeline;

        public ConnectFDynamic DynamicReconnectLevel { get; private set; }

        public Guid ResizerGUID { get; private set; }

        public int SetTimelineObject(IAMTimeline pTimeline)
        {
            timeline = pTimeline as AMTimeline;
            return timeline == null ? E_INVALIDARG : 0;
        }

        public int GetFilterGraph(out IGraphBuilder ppFG)
        {
            ppFG = graph;
            return graph == null ? 1 : 0;
        }

        public int GetGroupOutputPin(int Group, out IPin ppRenderPin)
        {
            ppRenderPin = null;
            if (graph == null)
            {
                return VFW_E_RENDER_ENGINE_IS_BROKEN;
            }

            if (Group < 0 || Group >= outputs.Count)
            {
                return E_INVALIDARG;
            }

            return outputs[Group].FindPin("Output", out ppRenderPin);
        }

        public int ScrapIt()
        {
            outputs.Clear();
            graph = null;
            return 0;
        }

        public int ConnectFrontEnd()
        {
            if (timeline == null)
            {
                return VFW_E_RENDER_ENGINE_IS_BROKEN;
            }

            graph = graph ?? (IGraphBuilder)new FilterGraph();
            outputs.Clear();
            timeline.GetGroupCount(out int count);
            for (int i = 0; i < count; i++)
            {
                timeline.GetGroup(out IAMTimelineObj group, i);
                var output = new GroupOutputFilter(this, ((AMTimelineGroup)group).MediaType);
                outputs.Add(output);
                graph.AddFilter(output, "Group " + i);
            }

            return 0;
        }

        public int SetDynamicReconnectLevel(ConnectFDynamic Level)
        {
            DynamicReconnectLevel = Level;
            return 0;
        }

        public int SetResizerGUID(Guid ResizerGuid)
        {
            ResizerGUID = ResizerGuid;
            return 0;
        }

        private sealed class GroupOutputFilter : StandInFilter
        {
            private readonly RenderEngine engine;
            private bool ended;

            public GroupOutputFilter(RenderEngine engine, AMMediaType mediaType)
            {
                this.engine = engine;

                // The group's output pin offers the group's media type.
                Pins.Add(new StandInPin(this, "Output", PinDirection.Output, mediaType));
            }

            /// <summary>Nothing is decoded, so the group has sent its part as it runs; once every group has, the graph completes.</summary>
            public override int Run(long tStart)
            {
                int hr = base.Run(tStart);
                ended = true;
                var graph = engine.graph as FilterGraph;
                if (graph != null && engine.outputs.TrueForAll(o => o.ended))
                {
                    ThreadPool.QueueUserWorkItem(_ => graph.Notify(EventCode.Complete));
                }

                return hr;
            }

            public override int Stop()
            {
                ended = false;
                return base.Stop();
            }
        }
    }

    /// <summary>
    /// Failure codes of the editing services as exceptions.
    /// </summary>
    public static class DESError
    {
        public static void ThrowExceptionForHR(int hr)
        {
            DsError.ThrowExceptionForHR(hr);
        }
    }
}
