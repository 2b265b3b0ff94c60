// Stands in for DirectShow's running object table helper: the editor's Slave takes its encoders out of the table and
// releases them; the stand-in keeps no table, so the release is all there is to do.
namespace DirectShowLib
{
    using System;

    public partial class DsROTEntry
    {
        public static void RemoveROTEntryEx(object entry) => (entry as IDisposable)?.Dispose();
    }
}
