namespace VisioForge.MediaFramework
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Bridge controller that links a source graph to a render graph (GMFBridge filter module).
    /// </summary>
    [ComImport]
    [Guid("8C4D8054-FCBA-4783-865A-7E8B3C814011")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IGMFBridgeController
    {
        void AddStream([MarshalAs(UnmanagedType.Bool)] bool bVideo, int AllowedTypes, [MarshalAs(UnmanagedType.Bool)] bool bDiscardUnconnected);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object InsertSinkFilter([MarshalAs(UnmanagedType.IUnknown)] object pGraph);

        void InsertSourceFilter([MarshalAs(UnmanagedType.IUnknown)] object pUnkSourceGraphSinkFilter, [MarshalAs(UnmanagedType.IUnknown)] object pRenderGraph, [MarshalAs(UnmanagedType.IUnknown)] out object ppFilter);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateSourceGraph([MarshalAs(UnmanagedType.BStr)] string strFile, [MarshalAs(UnmanagedType.IUnknown)] object pGraph);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateRenderGraph([MarshalAs(UnmanagedType.IUnknown)] object pSourceGraphSinkFilter, [MarshalAs(UnmanagedType.IUnknown)] object pRenderGraph);

        void BridgeGraphs([MarshalAs(UnmanagedType.IUnknown)] object pSourceGraphSinkFilter, [MarshalAs(UnmanagedType.IUnknown)] object pRenderGraphSourceFilter);

        void SetNotify(IntPtr hwnd, int msg);

        void SetBufferMinimum(int nMillisecs);

        void GetSegmentTime(out double pdSeconds);

        void NoMoreSegments();

        void GetSegmentOffset(out double pdOffset);
    }
}
