/*
 * Carries a debug level and a message as event data; both are set once by the constructor and can
 * only be read from outside, because the setters are private.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using VisioForge.Types;

namespace VideoEncryptor
{
  public class ErrorsEventArgs : EventArgs
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DebugLevel level;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string message;

    public DebugLevel Level
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.level;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] private set
      {
        this.level = value;
      }
    }

    public string Message
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.message;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] private set
      {
        this.message = value;
      }
    }

    /// <summary>
    /// Assigns Message before Level and checks neither value, so a null message is stored as given.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ErrorsEventArgs(DebugLevel level, string message)
    {
      this.Message = message;
      this.Level = level;
    }
  }
}
