namespace VisioForge.Libs.Direct2D;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Base of Direct2D resources. Its single slot must stay first, because derived interfaces
/// redeclare it in the same position.
/// </summary>
[ComImport, Guid("2cd90691-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Resource
{
    /// <summary>Retrieves the parent factory that the resource is associated with.</summary>
    [PreserveSig]
    void GetFactory(out ID2D1Factory factory);
}
