using System;

namespace Teigha.DatabaseServices
{
    /// <summary>
    /// Argument classes named by the event handler delegates of this namespace. No code here reads
    /// any member of them, so they carry none beyond EventArgs.
    /// </summary>
    public class LayerStateRenameEventArgs : EventArgs { }
    public class LayoutCopiedEventArgs : EventArgs { }
    public class LayoutEventArgs : EventArgs { }
    public class LayoutRenamedEventArgs : EventArgs { }
    public class ObjectClosedEventArgs : EventArgs { }
    public class ObjectErasedEventArgs : EventArgs { }
    public class ObjectEventArgs : EventArgs { }
    public class PlotStyleTableChangedEventArgs : EventArgs { }
    public class ProxyResurrectionCompletedEventArgs : EventArgs { }
    public class SystemVariableChangedEventArgs : EventArgs { }
    public class SystemVariableChangingEventArgs : EventArgs { }
    public class WblockNoticeEventArgs : EventArgs { }
    public class XrefBeginOperationEventArgs : EventArgs { }
    public class XrefComandeeredEventArgs : EventArgs { }
    public class XrefPreXrefLockFileEventArgs : EventArgs { }
    public class XrefRedirectedEventArgs : EventArgs { }
    public class XrefSubCommandEventArgs : EventArgs { }
    public class XrefVetoableSubCommandEventArgs : EventArgs { }
}
