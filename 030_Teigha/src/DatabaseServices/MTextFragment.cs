namespace Teigha.DatabaseServices
{
    /// <summary>
    /// One fragment of an MText, handed to an MTextFragmentCallback. No code here reads any member of it.
    /// </summary>
    public class MTextFragment
    {
    }
}
