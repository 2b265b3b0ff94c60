/*
 * Handles teardown, event wiring, error reporting and static capability probes for VideoEditSlave.
 * Subscriptions to the WPF and motion-detection events live in delegate fields that are updated
 * lock-free with compare-and-swap. NLogInit points NLog at this instance's Error method, which
 * turns NLog level names into ErrorsEventArgs and raises onErrorHandlers. FireOnError instead
 * moves delivery onto the host control's thread or graphEventWorker. UpdateHost swaps the host
 * control between DetachHostControl and AttachHostControl, and the static methods open DirectShow
 * property pages or probe whether filters can be created, turning failures into false or silence.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using DirectShowLib;

using NLog;
using NLog.Config;
using NLog.Targets;

using VisioForge.MediaFramework.Classes;
using VisioForge.Shared;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Class for handling video edit.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Finalizes an instance of the <see cref="VideoEditSlave"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~VideoEditSlave()
        {
            // Runs on the finalizer thread, so every exception is swallowed; an exception left
            // unhandled in a finalizer would end the process.
            try
            {
                // The calls in this block run in a fixed order, and the first one that throws
                // skips all the ones after it, including dsMainScreen.Dispose.
                frameEventBitmap.Dispose();
                wmv8ProfileList.Clear();

                Bv9JHJlWTR.Dispose();
                audioStreamEffects1.Dispose();
                audioStreamEffects2.Dispose();
                audioStreamEffects3.Dispose();
                audioStreamEffects4.Dispose();
                audioStreamEffects5.Dispose();
                audioStreamEffects6.Dispose();
                audioStreamEffects7.Dispose();

                dsMainScreen.Dispose();
            }
            catch (Exception)
            {
            }

            // DisposeInternal(false) sits in its own try, so it still runs when any call in the
            // block above throws. The first exception there skips every later call in that block.
            try
            {
                // The false argument follows the dispose pattern for a call made from the
                // finalizer rather than from Dispose.
                DisposeInternal(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Output video height (VFR and ASF).
        /// </summary>
        public int VideoHeight
        {
            // No range check is made, so zero or negative sizes are stored as given.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currentVideoHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { currentVideoHeight = value; }
        }

        /// <summary>
        /// Output video width (VFR and ASF).
        /// </summary>
        public int VideoWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currentVideoWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { currentVideoWidth = value; }
        }

        #region Windows Presentation Foundation support

        /// <summary>
        /// WPF Properties Changed event
        /// </summary>
        public event EventHandler<EventArgs> WPFPropertiesChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free subscribe: read the current list, build a combined list, and publish
                // it only if the field still holds what was read. If another thread changed it in
                // the meantime, CompareExchange returns that newer value and the loop retries
                // against it. No subscription is lost this way.
                EventHandler<EventArgs> current = wpfPropertiesChangedHandlers;
                EventHandler<EventArgs> original;
                do
                {
                    original = current;
                    var combined = (EventHandler<EventArgs>)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange(ref wpfPropertiesChangedHandlers, combined, original);
                }
                while (current != original);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Same compare-and-swap loop as add; Delegate.Remove yields null when the last
                // handler goes, which leaves the event with no subscribers.
                EventHandler<EventArgs> current = wpfPropertiesChangedHandlers;
                EventHandler<EventArgs> original;
                do
                {
                    original = current;
                    var reduced = (EventHandler<EventArgs>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref wpfPropertiesChangedHandlers, reduced, original);
                }
                while (current != original);
            }
        }

        /// <summary>
        /// WPF New Frame Arrived event
        /// </summary>
        public event EventHandler<EventArgs> WPFNewFrameArrived
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same lock-free pattern as WPFPropertiesChanged, applied to the new-frame handler
                // list.
                EventHandler<EventArgs> current = wpfNewFrameArrivedHandlers;
                EventHandler<EventArgs> original;
                do
                {
                    original = current;
                    var combined = (EventHandler<EventArgs>)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange(ref wpfNewFrameArrivedHandlers, combined, original);
                }
                while (current != original);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<EventArgs> current = wpfNewFrameArrivedHandlers;
                EventHandler<EventArgs> original;
                do
                {
                    original = current;
                    var reduced = (EventHandler<EventArgs>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref wpfNewFrameArrivedHandlers, reduced, original);
                }
                while (current != original);
            }
        }

        /// <summary>
        /// WPF Close event
        /// </summary>
        public event EventHandler<EventArgs> WPFClose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same lock-free pattern, applied to the close handler list.
                EventHandler<EventArgs> current = wpfCloseHandlers;
                EventHandler<EventArgs> original;
                do
                {
                    original = current;
                    var combined = (EventHandler<EventArgs>)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange(ref wpfCloseHandlers, combined, original);
                }
                while (current != original);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<EventArgs> current = wpfCloseHandlers;
                EventHandler<EventArgs> original;
                do
                {
                    original = current;
                    var reduced = (EventHandler<EventArgs>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref wpfCloseHandlers, reduced, original);
                }
                while (current != original);
            }
        }

        /// <summary>
        /// Fires the event with the given arguments.
        /// </summary>
        /// <param name="e">event arguments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FireEvent(EventArgs e)
        {
            // The field is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot turn it null.
            EventHandler<EventArgs> handler = onStopHandlers;
            if (handler != null)
            {
                handler(this, e);
            }
        }

#endregion

#region AForge

        /// <summary>
        /// OnAForgeMotionDetection event
        /// </summary>
        public event EventHandler<AFMotionDetectionEventArgs> OnAForgeMotionDetection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same compare-and-swap loop as the WPF events, using the motion-detection
                // argument type.
                EventHandler<AFMotionDetectionEventArgs> current = onAForgeMotionDetectionHandlers;
                EventHandler<AFMotionDetectionEventArgs> original;
                do
                {
                    original = current;
                    var combined = (EventHandler<AFMotionDetectionEventArgs>)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange(ref onAForgeMotionDetectionHandlers, combined, original);
                }
                while (current != original);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<AFMotionDetectionEventArgs> current = onAForgeMotionDetectionHandlers;
                EventHandler<AFMotionDetectionEventArgs> original;
                do
                {
                    original = current;
                    var reduced = (EventHandler<AFMotionDetectionEventArgs>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref onAForgeMotionDetectionHandlers, reduced, original);
                }
                while (current != original);
            }
        }

#endregion

        /// <summary>
        /// Updates the host control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateHost(Control hostControl)
        {
            // The order matters: detaching first lets DetachHostControl act on the old control
            // before the field is overwritten. A null hostControl is stored as is, and FireOnError
            // then falls back to graphEventWorker.
            DetachHostControl();
            screenHostControl = hostControl;
            AttachHostControl();
        }

        /// <summary>
        /// The sender argument is ignored, and handlers always receive this as sender. Both Invoke
        /// paths reenter through the one-argument overload, which calls the handlers directly on
        /// the target thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FireOnError(object sender, ErrorsEventArgs e)
        {
            if (onErrorHandlers != null)
            {
                try
                {
                    // With a host control present, handlers run on its thread. Invoke is
                    // synchronous, so the caller blocks until the handlers return.
                    if (screenHostControl != null)
                    {
                        if (screenHostControl.InvokeRequired)
                        {
                            screenHostControl.Invoke(new Action<ErrorsEventArgs>(FireOnError), new object[] { e });
                        }
                        else
                        {
                            onErrorHandlers(this, e);
                        }
                    }
                    else
                    {
                        // With no host control, delivery goes through graphEventWorker. If that Invoke
                        // throws, the handler is called on the current thread instead.
                        if (graphEventWorker != null)
                        {
                            try
                            {
                                graphEventWorker.Invoke(new Action<ErrorsEventArgs>(FireOnError), new object[] { e });
                            }
                            catch
                            {
                                // This fallback runs only when graphEventWorker.Invoke throws;
                                // handlers then run on the calling thread.
                                onErrorHandlers(this, e);
                            }
                        }
                        else
                        {
                            onErrorHandlers(this, e);
                        }
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Target of both Invoke calls above; by then it is already on the right thread, so it
        /// calls the handlers without marshalling again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FireOnError(ErrorsEventArgs e)
        {
            if (onErrorHandlers != null)
            {
                onErrorHandlers(this, e);
            }
        }

        /// <summary>
        /// NLog calls this by name through the target set up in NLogInit, passing the rendered
        /// ${level} and ${message}. Only the exact strings "Error", "Warn" and "Debug" map to a
        /// DebugLevel; any other level string is dropped. Unlike FireOnError, the sender here is
        /// null and the call is not marshalled to another thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Error(string level, string message)
        {
            if (onErrorHandlers == null)
            {
                return;
            }

            if (level == "Error")
            {
                onErrorHandlers(null, new ErrorsEventArgs(DebugLevel.Error, message));
                return;
            }

            if (level == "Warn")
            {
                onErrorHandlers(null, new ErrorsEventArgs(DebugLevel.Warning, message));
                return;
            }

            if (level == "Debug")
            {
                // Debug messages reach the handler only while debugModeEnabled is set, even if NLog lets
                // them through.
                if (debugModeEnabled)
                {
                    onErrorHandlers(null, new ErrorsEventArgs(DebugLevel.Debug, message));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NLogInit()
        {
            try
            {
                // Debug_Mode picks the rule threshold: Debug and above in debug mode, Warn and
                // above otherwise. Both branches route to this instance's Error method with level
                // and message as its two parameters.
                var config = new LoggingConfiguration();

                if (Debug_Mode)
                {
                    var debugTarget = new NLogNonStaticMethodTarget { ClassInstance = this, MethodName = "Error" };
                    debugTarget.Parameters.Add(new MethodCallParameter("${level}"));
                    debugTarget.Parameters.Add(new MethodCallParameter("${message}"));
                    config.AddTarget("m_debug", debugTarget);
                    config.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, debugTarget));
                }
                else
                {
                    var errorTarget = new NLogNonStaticMethodTarget { ClassInstance = this, MethodName = "Error" };
                    errorTarget.Parameters.Add(new MethodCallParameter("${level}"));
                    errorTarget.Parameters.Add(new MethodCallParameter("${message}"));
                    config.AddTarget("m_error", errorTarget);
                    config.LoggingRules.Add(new LoggingRule("*", LogLevel.Warn, errorTarget));
                }

                // Assigning LogManager.Configuration replaces the process-wide NLog setup, so the
                // last instance to run this receives the log output of every logger.
                LogManager.Configuration = config;

                // Set only after the configuration is applied; any exception above leaves it
                // false.
                nlogConfigured = true;
            }
            catch
            {
                // Failure is reported once through the error handlers, and only if some are
                // already subscribed.
                if (onErrorHandlers != null)
                {
                    onErrorHandlers(this, new ErrorsEventArgs(DebugLevel.Error, "Unable to init NLog. Error reporting disabled."));
                }
            }
        }

        #region static members

        /// <summary>
        /// Looks up the named filter among audio compressors. False covers both "no such page" and
        /// "lookup threw", so callers cannot tell the two apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Audio_Codec_Has_Dialog(string name, VFPropertyPage pageType)
        {
            try
            {
                return DSHelper.HaveFilterPropertyPage(name, FilterCategory.AudioCompressorCategory, pageType);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Exceptions are swallowed, so a missing codec or a page that fails to open gives the
        /// caller no signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Audio_Codec_Show_Dialog(IntPtr parent, string name, VFPropertyPage pageType)
        {
            try
            {
                DSHelper.ShowFilterPropertyPage(parent, name, FilterCategory.AudioCompressorCategory, pageType);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Same as the audio codec check, but searches the general DirectShow filter category.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectShow_Filter_Has_Dialog(string name, VFPropertyPage pageType)
        {
            try
            {
                return DSHelper.HaveFilterPropertyPage(name, FilterCategory.LegacyAmFilterCategory, pageType);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same as the audio codec dialog, but for the general DirectShow filter category; failures
        /// are silent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DirectShow_Filter_Show_Dialog(IntPtr parent, string name, VFPropertyPage pageType)
        {
            try
            {
                DSHelper.ShowFilterPropertyPage(parent, name, FilterCategory.LegacyAmFilterCategory, pageType);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Support is judged by building a throwaway filter graph and trying to add the filter with
        /// this CLSID. The result is true only when a filter instance comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_EVR()
        {
            Guid clsid = new Guid("FA10746C-9B63-4b6c-BC49-FC300EA5F256");
            bool c1 = false;

            try
            {
                // The as-cast yields null if the graph lacks IFilterGraph2, and the add call is
                // then made with a null graph.
                IFilterGraph2 graph = new FilterGraph() as IFilterGraph2;

                IBaseFilter evr = FilterGraphTools.AddFilterFromClsid(graph, clsid, "EVR");
                if (evr != null)
                {
                    c1 = true;
                    // The filter is released as soon as it has shown it can be created; it is only
                    // needed to test creation.
                    Marshal.ReleaseComObject(evr);
                }

                Marshal.ReleaseComObject(graph);
            }
            catch
            {
                // Any exception while creating or adding counts as unsupported.
                return false;
            }

            return c1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_VMR9()
        {
            // Same probe as Filter_Supported_EVR, using this CLSID and the name "VMR9".
            Guid clsid = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");
            bool c1 = false;

            try
            {
                IFilterGraph2 graph = new FilterGraph() as IFilterGraph2;

                IBaseFilter vmr9 = FilterGraphTools.AddFilterFromClsid(graph, clsid, "VMR9");
                if (vmr9 != null)
                {
                    c1 = true;
                    Marshal.ReleaseComObject(vmr9);
                }

                Marshal.ReleaseComObject(graph);
            }
            catch
            {
                return false;
            }

            return c1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_CUDA_H264_Encoder()
        {
            // The answer comes straight from CUDA.Available with no try block, so unlike the
            // probes above, any exception it throws reaches the caller.
            return CUDA.Available();
        }
#endregion
    }
}
