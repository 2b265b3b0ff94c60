// Stands in for the DirectX transforms and the colour source of DirectShow Editing Services (qedit.dll) that the
// editor's Slave names as sub-objects of its timeline effects, transitions and sources: only their class ids are
// used (typeof(X).GUID); the stand-in renders nothing, as the rest of DES.cs.
using System.Runtime.InteropServices;

namespace DirectShowLib.DES
{
    [Guid("0CFDD070-581A-11D2-9EE6-006008039E37")]
    public class ColorSource
    {
    }

    [Guid("506D89AE-909A-44F7-9444-ABD575896E35")]
    public class DxtAlphaSetter
    {
    }

    [Guid("C5B19592-145E-11D3-9F04-006008039E37")]
    public class DxtKey
    {
    }

    [Guid("BB44391D-6ABD-422F-9E2E-385C9DFF51FC")]
    public class DxtCompositor
    {
    }

    [Guid("DE75D012-7A65-11D2-8CEA-00A0C9441E20")]
    public class DxtJpeg
    {
    }
}
