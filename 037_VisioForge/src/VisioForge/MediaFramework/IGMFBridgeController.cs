namespace VisioForge.MediaFramework
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Bridge controller that links a source graph to a render graph (GMFBridge filter module).
    /// </summary>
    [ComImport]
    [Guid("8C4D8054-FCBA-4783-865A-7E8B3C814011")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGMFBridgeController
    {
        [PreserveSig]
        int AddStream([MarshalAs(UnmanagedType.Bool)] bool bVideo, eFormatType AllowedTypes, [MarshalAs(UnmanagedType.Bool)] bool bDiscardUnconnected);

        [PreserveSig]
        int InsertSinkFilter(DirectShowLib.IFilterGraph pGraph, out DirectShowLib.IBaseFilter ppFilter);

        [PreserveSig]
        int InsertSourceFilter(DirectShowLib.IBaseFilter pUnkSourceGraphSinkFilter, DirectShowLib.IGraphBuilder pRenderGraph, out DirectShowLib.IBaseFilter ppFilter);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateSourceGraph([MarshalAs(UnmanagedType.BStr)] string strFile, [MarshalAs(UnmanagedType.IUnknown)] object pGraph);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateRenderGraph([MarshalAs(UnmanagedType.IUnknown)] object pSourceGraphSinkFilter, [MarshalAs(UnmanagedType.IUnknown)] object pRenderGraph);

        [PreserveSig]
        int BridgeGraphs(DirectShowLib.IBaseFilter pSourceGraphSinkFilter, DirectShowLib.IBaseFilter pRenderGraphSourceFilter);

        void SetNotify(IntPtr hwnd, int msg);

        void SetBufferMinimum(int nMillisecs);

        void GetSegmentTime(out double pdSeconds);

        void NoMoreSegments();

        void GetSegmentOffset(out double pdOffset);

        /// <summary>
        /// Runs the render graph of the current bridge (the capture core's call after bridging; last in the
        /// table, so the slots above keep their places).
        /// </summary>
        [PreserveSig]
        int Run();
    }
}
