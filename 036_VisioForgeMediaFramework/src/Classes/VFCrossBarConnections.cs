namespace VisioForge.MediaFramework.Classes
{
    public partial class VFCrossBarConnections
    {
    }
}
