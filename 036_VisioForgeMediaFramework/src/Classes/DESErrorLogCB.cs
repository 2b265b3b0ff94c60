/*
 * Turns DirectShow Editing Services error callbacks into OnError events at Error level, carrying
 * the text, the DES error code name and the HRESULT in hex.
 */
namespace VisioForge.MediaFramework.Classes;

using System;
using VisioForge.Types;

public class DESErrorLogCB : DirectShowLib.DES.IAMErrorLog
{
    public event EventHandler<ErrorsEventArgs> OnError;

    public DESErrorLogCB()
    {
    }

    public int LogError(int Severity, string pErrorString, int ErrorCode, int hresult, IntPtr pExtraInfo)
    {
        if (OnError != null)
        {
            var eCode = (DirectShowLib.DES.DESErrorCode)ErrorCode;

            OnError(this, new ErrorsEventArgs(DebugLevel.Error, "DESErrorLog: " + pErrorString + " ErrorCode=" + eCode + " HRESULT=0x" + hresult.ToString("x8")));
        }

        // Returns 0 whether or not a handler ran.
        return 0;
    }
}
