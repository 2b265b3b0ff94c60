namespace VisioForge.MediaFramework
{
    public partial class DSWMVCustomProfile
    {
    }
}
