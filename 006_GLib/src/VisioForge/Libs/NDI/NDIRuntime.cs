namespace VisioForge.Libs.NDI;

using Serilog;

using VisioForge.Libs.NDI.Pinvoke;

/// <summary>
/// Process-wide NDI library initialization.
/// </summary>
public static class NDIRuntime
{
    /// <summary>
    /// No initialization attempt has succeeded yet (or the last one failed).
    /// </summary>
    private const int StateNotInitialized = 0;

    /// <summary>
    /// The NDI SDK is currently initialized and must be torn down when the process exits.
    /// </summary>
    private const int StateInitialized = 1;

    /// <summary>
    /// <see cref="ProcessExitHandler"/> has torn the SDK down; every further entry point
    /// would jump into freed code.
    /// </summary>
    private const int StateDestroyed = 2;

    private static readonly object _initLock = new();

    /// <summary>
    /// Guards the outstanding-find count and <see cref="_exiting"/>.
    /// </summary>
    private static readonly object _findsLock = new();

    private static int _initialized;

    private static int _exitHookRegistered;

    private static int _liveFinds;

    private static volatile bool _exiting;

    /// <summary>
    /// True once the process exit handler has begun tearing the SDK down. Cross-thread find
    /// setup must bail out rather than initialize and create a source afterwards — the exit
    /// barrier only waits on finds that started before the flag flipped.
    /// </summary>
    internal static bool IsExiting => _exiting;

    /// <summary>
    /// Checks in with the exit barrier: registers this call as a live find and refuses once
    /// the process is exiting. The caller must pair a successful call with
    /// <see cref="EndFind"/>.
    /// </summary>
    internal static bool TryBeginFind()
    {
        lock (_findsLock)
        {
            if (_exiting)
            {
                return false;
            }

            // Every increment here must be matched by one EndFind, or the exit handler waits out
            // its full deadline.
            _liveFinds++;
            return true;
        }
    }

    /// <summary>
    /// Checks out of the exit barrier and wakes the process exit handler, which may be
    /// waiting on outstanding finds.
    /// </summary>
    internal static void EndFind()
    {
        lock (_findsLock)
        {
            _liveFinds--;
            // PulseAll rather than Pulse so the exit handler is woken even if other threads are
            // also waiting on this lock; it re-checks the count itself.
            Monitor.PulseAll(_findsLock);
        }
    }

    /// <summary>
    /// Initializes the NDI SDK process-wide if it is not already initialized (a no-op for
    /// repeated calls).
    /// </summary>
    /// <returns>True if the SDK is initialized; otherwise false.</returns>
    public static bool EnsureInitialized(ILogger logger)
    {
        // Lock-free fast path for repeated calls.
        int initState = Volatile.Read(ref _initialized);
        if (initState == StateDestroyed)
        {
            throw new InvalidOperationException("NDI runtime has already been destroyed during process shutdown.");
        }

        // Both flags are required: a call that finds the SDK initialized but the hook unregistered
        // falls through to the lock and registers it.
        if (initState == StateInitialized && Volatile.Read(ref _exitHookRegistered) == 1)
        {
            return true;
        }

        lock (_initLock)
        {
            // Re-check under the lock: another thread may have destroyed the SDK between
            // the fast-path check and acquiring it.
            int state = Volatile.Read(ref _initialized);
            if (state == StateDestroyed)
            {
                throw new InvalidOperationException("NDI runtime has already been destroyed during process shutdown.");
            }

            if (state == StateInitialized)
            {
                EnsureProcessExitHookRegistered();
                return true;
            }

            // A failed initialize or CPU check leaves the state at StateNotInitialized, so a later
            // call retries the whole sequence.
            if (!NDIlib.initialize(logger))
            {
                return false;
            }

            if (!NDIlib.is_supported_CPU(logger))
            {
                logger?.Error("CPU incompatible with NDI.");
                return false;
            }

            EnsureProcessExitHookRegistered();
            // Published only after the exit hook is registered, so the fast path never returns
            // true for an initialized SDK that has no teardown hooked up.
            Volatile.Write(ref _initialized, StateInitialized);

            return true;
        }
    }

    private static void EnsureProcessExitHookRegistered()
    {
        if (Volatile.Read(ref _exitHookRegistered) == 1)
        {
            return;
        }

        // The handler is static and added at most once per process, because the flag is only
        // checked and set under _initLock.
        AppDomain.CurrentDomain.ProcessExit += ProcessExitHandler;
        Volatile.Write(ref _exitHookRegistered, 1);
    }

    // Tears the NDI SDK down when the process exits.
    private static void ProcessExitHandler(object? sender, EventArgs e)
    {
        // Bar new setup and wait (bounded) for the remaining in-flight ones to finish;
        // the bound keeps a wedged one from hanging the exit.
        lock (_findsLock)
        {
            // Set under the same lock TryBeginFind takes, so no find can register after this point
            // and slip past the wait.
            _exiting = true;
            var deadline = DateTime.UtcNow.AddSeconds(1d);
            while (_liveFinds > 0)
            {
                var remaining = deadline - DateTime.UtcNow;
                if (remaining <= TimeSpan.Zero)
                {
                    // Past the one-second deadline teardown proceeds even with finds still live;
                    // those finds were admitted before _exiting was set.
                    break;
                }

                // Wait releases _findsLock while blocked, which lets EndFind acquire it, decrement
                // and pulse; the loop re-checks the count after every wake.
                Monitor.Wait(_findsLock, remaining);
            }
        }

        // Tear the process-wide finder down first.
        FinderSync.DestroySharedFinder();

        // Same lock as EnsureInitialized's: an in-flight initialize must not destroy the
        // SDK out from under itself.
        lock (_initLock)
        {
            // Flip to StateDestroyed *before* NDIlib_destroy, and never back: every entry
            // point checks this flag (EnsureInitialized), so later calls refuse instead of
            // jumping into freed SDK code.
            if (Interlocked.Exchange(ref _initialized, StateDestroyed) != StateInitialized)
            {
                // Covers a process that never initialized or whose initialize failed: the state
                // still moves to StateDestroyed, but there is nothing to destroy.
                return;
            }

            Volatile.Write(ref _exitHookRegistered, 0);
            try
            {
                NDIlib.destroy();
            }
            catch (Exception)
            {
                // Never let an exception escape the handler.
            }
        }
    }
}
