namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Logs a failed DirectShow call: its HRESULT and the error's text.
    /// </summary>
    public static class HRESULTHelper
    {
        public static void WriteHRError(NLog.Logger logger, int hr)
        {
            logger?.Error("HRESULT 0x" + hr.ToString("X8") + ": " + DirectShowLib.DsError.GetErrorText(hr));
        }
    }
}
