/*
 * Exposes the video editor's events through lock-free add and remove accessors and raises the
 * filter-added and start events. It also remuxes Windows Media source streams into one output
 * file, writes the project settings text to disk and reads Decklink output properties. Each event
 * keeps its handlers in its own delegate field, and several threads can subscribe or unsubscribe
 * at once without losing changes. WMV_Remux drives one IWMEncStreamEdit object in a fixed order:
 * add every stream, set the output file, validate, then start. The settings and Decklink methods
 * report failure through their return value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using WindowsMediaLib;
namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Custom events

        /// <summary>
        /// Event raising when new filter added to pipeline. Internal use.
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterAdded
        {
            // The add accessor registers a handler for filter-added notifications;
            // RaiseOnFilterAdded below is what invokes the list stored in onFilterAddedHandlers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // A snapshot of the current invocation list is taken first, because delegates are
                // immutable and every change produces a new list object that replaces the field as
                // a whole.
                EventHandler<FilterEventArgs> eventHandler1 = onFilterAddedHandlers;
                EventHandler<FilterEventArgs> eventHandler2;
                // This is a compare-and-swap retry loop. Example: threads A and B both read null;
                // A swaps in a list holding h1; B's exchange then returns h1, which differs from
                // B's snapshot of null, so B loops, combines h1 with h2 and succeeds. Without the
                // loop, B's write would overwrite A's and h1 would be lost.
                do
                {
                    // The snapshot that the exchange below compares against is refreshed on each
                    // pass with whatever value the field held after the last failed attempt.
                    eventHandler2 = eventHandler1;
                    // Delegate.Combine returns a new list with value appended to the end. If the
                    // snapshot is null, the result is just value. If value is null, the snapshot
                    // comes back unchanged, so subscribing null has no effect.
                    EventHandler<FilterEventArgs> eventHandler3 = (EventHandler<FilterEventArgs>)Delegate.Combine(eventHandler2, value);
                    // CompareExchange writes the new list only if the field still holds the
                    // snapshot, and always returns the value it found there. Equality with the
                    // snapshot therefore means the write happened.
                    eventHandler1 = Interlocked.CompareExchange(ref onFilterAddedHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            // The remove accessor undoes a subscription with the same retry loop, so a removal
            // racing with an add on another thread is not lost.
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // The snapshot is taken here for the same reason as in the add accessor: the list
                // is replaced as a whole, never edited in place.
                EventHandler<FilterEventArgs> eventHandler1 = onFilterAddedHandlers;
                EventHandler<FilterEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    // Delegate.Remove drops the last occurrence of value. If value was never
                    // added, the same list comes back and the exchange just stores it again.
                    // Removing the only handler yields null, which leaves the event with no
                    // subscribers.
                    EventHandler<FilterEventArgs> eventHandler3 = (EventHandler<FilterEventArgs>) Delegate.Remove(eventHandler2, value);
                    // If another thread changed the field since the snapshot, the exchange fails
                    // and the loop retries the removal against the newer list.
                    eventHandler1 = Interlocked.CompareExchange(ref onFilterAddedHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raising to show progress of current operation.
        /// </summary>
        public event EventHandler<ProgressEventArgs> OnProgress
        {
            // Progress subscriptions follow the same lock-free pattern. A handler added twice sits
            // in the list twice and is called twice; one removal takes away only one of those
            // entries.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // This snapshot feeds the compare-and-swap loop that protects onProgressHandlers
                // from concurrent subscribers.
                EventHandler<ProgressEventArgs> eventHandler1 = onProgressHandlers;
                EventHandler<ProgressEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    // Combining with a null snapshot yields value alone, so the first subscriber
                    // needs no special case.
                    EventHandler<ProgressEventArgs> eventHandler3 = (EventHandler< ProgressEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onProgressHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            // Unsubscribing a handler that was never subscribed is harmless; the loop stores the
            // unchanged list.
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<ProgressEventArgs> eventHandler1 = onProgressHandlers;
                EventHandler<ProgressEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<ProgressEventArgs> eventHandler3 = (EventHandler<ProgressEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onProgressHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Invokes every handler subscribed to OnFilterAdded, passing this instance as the sender
        /// and e unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseOnFilterAdded(FilterEventArgs e)
        {
            // The field is copied into a local before the null test. If another thread removes the
            // last handler between the test and the call, the local still holds the old list, so
            // the call cannot hit a null delegate.
            EventHandler<FilterEventArgs> eventHandler = onFilterAddedHandlers;
            FilterEventArgs filterEventArgs;

            // With no subscribers the field is null and the method returns without doing anything.
            if (eventHandler != null)
            {
                filterEventArgs = e;
                // Handlers run synchronously on the calling thread in subscription order. An
                // exception from one of them propagates to the caller of RaiseOnFilterAdded, and
                // any handlers after it are not called.
                eventHandler(this, filterEventArgs);
            }
        }

        /// <summary>
        /// Event raising when some error happened.
        /// </summary>
        public event EventHandler<ErrorsEventArgs> OnError
        {
            // Error subscriptions use their own field, onErrorHandlers, with the same
            // retry-until-exchanged update.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // This snapshot is what CompareExchange checks to detect a concurrent change to
                // the error handler list.
                EventHandler<ErrorsEventArgs> eventHandler1 = onErrorHandlers;
                EventHandler<ErrorsEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<ErrorsEventArgs> eventHandler3 = (EventHandler<ErrorsEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onErrorHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Removal from the error list retries in the same way if another thread replaced
                // the list first.
                EventHandler<ErrorsEventArgs> eventHandler1 = onErrorHandlers;
                EventHandler<ErrorsEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<ErrorsEventArgs> eventHandler3 = (EventHandler<ErrorsEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onErrorHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raising when audio data frame ready for use.
        /// </summary>
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer
        {
            // Audio frame subscriptions are stored in onAudioFrameBufferHandlers and are updated
            // atomically like the other events.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // The snapshot taken here lets the loop detect whether another subscriber changed
                // the audio list in the meantime.
                EventHandler<AudioFrameBufferEventArgs> eventHandler1 = onAudioFrameBufferHandlers;
                EventHandler<AudioFrameBufferEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<AudioFrameBufferEventArgs> eventHandler3 = (EventHandler<AudioFrameBufferEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onAudioFrameBufferHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<AudioFrameBufferEventArgs> eventHandler1 = onAudioFrameBufferHandlers;
                EventHandler<AudioFrameBufferEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<AudioFrameBufferEventArgs> eventHandler3 = (EventHandler<AudioFrameBufferEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onAudioFrameBufferHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raised when video data frame ready for use in 24-bit format.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer
        {
            // OnVideoFrameBuffer, OnVideoFrameBuffer32 and OnVideoFrameBufferWPF share the
            // VideoFrameBufferEventArgs type but each keeps a separate handler field. A handler
            // attached to one of them is not part of the other two invocation lists.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // The snapshot of onVideoFrameBufferHandlers is compared by reference, so any
                // replacement by another thread forces a retry.
                EventHandler<VideoFrameBufferEventArgs> eventHandler1 = onVideoFrameBufferHandlers;
                EventHandler<VideoFrameBufferEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBufferEventArgs> eventHandler3 = (EventHandler<VideoFrameBufferEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBufferHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<VideoFrameBufferEventArgs> eventHandler1 = onVideoFrameBufferHandlers;
                EventHandler<VideoFrameBufferEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBufferEventArgs> eventHandler3 = (EventHandler<VideoFrameBufferEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBufferHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raised when video data frame ready for use in original video format.
        /// </summary>
        public event EventHandler<VideoFrameBufferIntPtrEventArgs> OnVideoFrameBufferOriginal
        {
            // The original-format frame event carries VideoFrameBufferIntPtrEventArgs and keeps
            // its own handler list in onVideoFrameBufferOriginalHandlers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<VideoFrameBufferIntPtrEventArgs> eventHandler1 = onVideoFrameBufferOriginalHandlers;
                EventHandler<VideoFrameBufferIntPtrEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBufferIntPtrEventArgs> eventHandler3 = (EventHandler<VideoFrameBufferIntPtrEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBufferOriginalHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Removal uses the same compare-and-swap loop, so it may run concurrently with
                // adds on the same event.
                EventHandler<VideoFrameBufferIntPtrEventArgs> eventHandler1 = onVideoFrameBufferOriginalHandlers;
                EventHandler<VideoFrameBufferIntPtrEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBufferIntPtrEventArgs> eventHandler3 = (EventHandler<VideoFrameBufferIntPtrEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBufferOriginalHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raised when video data frame ready for use in 32-bit format.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer32
        {
            // The 32-bit frame event is stored in onVideoFrameBuffer32Handlers, separate from the
            // 24-bit and WPF lists.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<VideoFrameBufferEventArgs> eventHandler1 = onVideoFrameBuffer32Handlers;
                EventHandler<VideoFrameBufferEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBufferEventArgs> eventHandler3 = (EventHandler<VideoFrameBufferEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBuffer32Handlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<VideoFrameBufferEventArgs> eventHandler1 = onVideoFrameBuffer32Handlers;
                EventHandler<VideoFrameBufferEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBufferEventArgs> eventHandler3 = (EventHandler<VideoFrameBufferEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBuffer32Handlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raised when video data frame ready for use in WPF format.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferWPF
        {
            // The WPF frame event has its own list in onVideoFrameBufferWPFHandlers, updated
            // through the same atomic swap.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<VideoFrameBufferEventArgs> eventHandler1 = onVideoFrameBufferWPFHandlers;
                EventHandler<VideoFrameBufferEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBufferEventArgs> eventHandler3 = (EventHandler<VideoFrameBufferEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBufferWPFHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<VideoFrameBufferEventArgs> eventHandler1 = onVideoFrameBufferWPFHandlers;
                EventHandler<VideoFrameBufferEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBufferEventArgs> eventHandler3 = (EventHandler<VideoFrameBufferEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBufferWPFHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raising when new video frame available as Bitmap.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap
        {
            // Bitmap frame subscriptions are kept in onVideoFrameBitmapHandlers, using the same
            // lock-free add and remove.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<VideoFrameBitmapEventArgs> eventHandler1 = onVideoFrameBitmapHandlers;
                EventHandler<VideoFrameBitmapEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBitmapEventArgs> eventHandler3 = (EventHandler<VideoFrameBitmapEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBitmapHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<VideoFrameBitmapEventArgs> eventHandler1 = onVideoFrameBitmapHandlers;
                EventHandler<VideoFrameBitmapEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VideoFrameBitmapEventArgs> eventHandler3 = (EventHandler<VideoFrameBitmapEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onVideoFrameBitmapHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raising when new portion of data available for VU meter.
        /// </summary>
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter
        {
            // VU meter subscriptions live in onAudioVUMeterHandlers, using the same retry loop.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<VUMeterEventArgs> eventHandler1 = onAudioVUMeterHandlers;
                EventHandler<VUMeterEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VUMeterEventArgs> eventHandler3 = (EventHandler<VUMeterEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onAudioVUMeterHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<VUMeterEventArgs> eventHandler1 = onAudioVUMeterHandlers;
                EventHandler<VUMeterEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<VUMeterEventArgs> eventHandler3 = (EventHandler<VUMeterEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onAudioVUMeterHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raising when motion detected.
        /// </summary>
        public event EventHandler<MotionDetectionEventArgs> OnMotion
        {
            // Motion subscriptions live in onMotionHandlers. Both accessors loop until their
            // exchange succeeds.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<MotionDetectionEventArgs> eventHandler1 = onMotionHandlers;
                EventHandler<MotionDetectionEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<MotionDetectionEventArgs> eventHandler3 = (EventHandler<MotionDetectionEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onMotionHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<MotionDetectionEventArgs> eventHandler1 = onMotionHandlers;
                EventHandler<MotionDetectionEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<MotionDetectionEventArgs> eventHandler3 = (EventHandler<MotionDetectionEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onMotionHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raising when processing started.
        /// </summary>
        public event EventHandler<EventArgs> OnStart
        {
            // The start event's list, onStartHandlers, is the one that RaiseOnStart reads.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<EventArgs> eventHandler1 = onStartHandlers;
                EventHandler<EventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<EventArgs> eventHandler3 = (EventHandler<EventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onStartHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<EventArgs> eventHandler1 = onStartHandlers;
                EventHandler<EventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<EventArgs> eventHandler3 = (EventHandler<EventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onStartHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raising when barcode detected.
        /// </summary>
        public event EventHandler<BarcodeEventArgs> OnBarcodeDetected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<BarcodeEventArgs> eventHandler1 = onBarcodeDetectedHandlers;
                EventHandler<BarcodeEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<BarcodeEventArgs> eventHandler3 = (EventHandler<BarcodeEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onBarcodeDetectedHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<BarcodeEventArgs> eventHandler1 = onBarcodeDetectedHandlers;
                EventHandler<BarcodeEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<BarcodeEventArgs> eventHandler3 = (EventHandler<BarcodeEventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onBarcodeDetectedHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Invokes the OnStart handlers with this instance as the sender; it works the same way as
        /// RaiseOnFilterAdded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseOnStart(EventArgs e)
        {
            // Reading the field once into a local guards against a concurrent unsubscribe setting
            // it to null after the check.
            EventHandler<EventArgs> eventHandler = onStartHandlers;
            EventArgs eventArgs;
            // No subscribers means nothing is called and no exception occurs.
            if (eventHandler != null)
            {
                eventArgs = e;
                // Handlers run synchronously and in order. A throwing handler stops the rest and
                // passes the exception to the caller.
                eventHandler(this, eventArgs);
            }
        }

        /// <summary>
        /// Event raising when processing stopped.
        /// </summary>
        public event EventHandler<EventArgs> OnStop
        {
            // OnStop has the same handler type as OnStart but a separate list, onStopHandlers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<EventArgs> eventHandler1 = onStopHandlers;
                EventHandler<EventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<EventArgs> eventHandler3 = (EventHandler<EventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onStopHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<EventArgs> eventHandler1 = onStopHandlers;
                EventHandler<EventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<EventArgs> eventHandler3 = (EventHandler<EventArgs>) Delegate.Remove(eventHandler2, value);
                    eventHandler1 = Interlocked.CompareExchange(ref onStopHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        /// <summary>
        /// Event raising when fill parameters should be initialized (WPF).
        /// </summary>
        public event EventHandler<EventArgs> OnWPFFillParameters
        {
            // The WPF fill-parameters event keeps its handlers in onWPFFillParametersHandlers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<EventArgs> eventHandler1 = onWPFFillParametersHandlers;
                EventHandler<EventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<EventArgs> eventHandler3 = (EventHandler<EventArgs>)Delegate.Combine(eventHandler2, value);
                    // The generic argument is written out here, but the exchange behaves exactly
                    // like the inferred calls in the other accessors.
                    eventHandler1 = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref onWPFFillParametersHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<EventArgs> eventHandler1 = onWPFFillParametersHandlers;
                EventHandler<EventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<EventArgs> eventHandler3 = (EventHandler<EventArgs>)Delegate.Remove(eventHandler2, value);
                    // Removal retries whenever another thread replaced onWPFFillParametersHandlers
                    // between the snapshot and the exchange.
                    eventHandler1 = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref onWPFFillParametersHandlers, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        #endregion

        #region Slave

        /// <summary>
        /// You should not use this member directly. Internal use only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WMV_Remux(List<VFVideoEditSDKWMVSourceStream> sourceStreams, String outputFile)
        {
            // Holds the HRESULT of the latest COM call. Only zero is treated as success, so a
            // positive status such as S_FALSE (1) also marks a step as failed.
            int HResult;
            // Starts as true and is only ever cleared. One failed step is enough to make the
            // method return false, even if every later step succeeds.
            bool success = true;

            // A nonzero HRESULT from any step below is logged and processing continues. The
            // return value is false if any step failed or an exception was thrown. A null sourceStreams list
            // surfaces as an exception here, so it yields false.
            try
            {
                // Creates the stream-edit COM object and casts it to IWMEncStreamEdit. If the cast
                // fails, an exception is thrown and the catch block below turns it into a false
                // result.
                WindowsMediaLib.IWMEncStreamEdit pEncABatchMux = (IWMEncStreamEdit)new WMEncStreamEdit();

                // On a null object the error is reported and the method returns false before any
                // stream, output file or start is attempted.
                if (pEncABatchMux == null)
                {
                    Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.aXLkxhjBRj());
                    return false;
                }

                // Each entry is added in list order, and a failed AddStream does not stop the
                // loop. With an empty list nothing is added, and the outcome depends only on the
                // output, validate and start calls below.
                foreach (var stream in sourceStreams)
                {
                    // Only the Video type is added as a video source; every other stream type
                    // falls through to the audio branch.
                    if (stream.StreamType == VFVideoEditSDKWMVSourceStreamType.Video)
                    {
                        // Passes the stream's Filename and LocalCode. The remaining numeric
                        // arguments are always zero for both branches.
                        HResult = pEncABatchMux.AddStream(stream.Filename, WMENC_SOURCE_TYPE.WMENC_VIDEO, 0, 0, stream.LocalCode, 0, 0);

                        // A failed video add is reported through Cwrq9A2HZC.Error and clears
                        // success, but processing continues with the next stream.
                        if (HResult != 0)
                        {
                            Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.LPlAg24jIl());
                            success = false;
                        }
                    }
                    else
                    {
                        // Any non-video stream is added as WMENC_AUDIO with the same Filename,
                        // LocalCode and zero arguments as the video branch.
                        HResult = pEncABatchMux.AddStream(stream.Filename, WMENC_SOURCE_TYPE.WMENC_AUDIO, 0, 0, stream.LocalCode, 0, 0);

                        // A failed audio add is reported separately from the video case and also
                        // clears success.
                        if (HResult != 0)
                        {
                            Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.nksAa5JlMA());
                            success = false;
                        }
                    }
                }

                // The output path is set after all streams are added and before Validate. Validate
                // and Start run even if this call fails.
                HResult = pEncABatchMux.put_OutputFile(outputFile);

                if (HResult != 0)
                {
                    Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.o2iUkySNC6());
                    success = false;
                }

                // Validate runs after the streams and output file are configured, so it checks the
                // complete setup. A failure here still does not prevent the Start call.
                HResult = pEncABatchMux.Validate();

                if (HResult != 0)
                {
                    Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.J8nU0JJDGl());
                    success = false;
                }

                // Start is the last call and is made whatever the earlier results were. Its
                // HRESULT only affects success.
                HResult = pEncABatchMux.Start();

                if (HResult != 0)
                {
                    Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.zfcSF6Oqr8());
                    success = false;
                }

                // Reached even when one or more steps above logged a nonzero HRESULT; the result is then false.
                return success;
            }
            catch (Exception)
            {
                // Uses the same error message member as the null-object case, so an exception and
                // a failed creation produce the same report.
                Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.aXLkxhjBRj());
                return false;
            }
        }

        /// <summary>
        /// Save all project video tracks and output settings to file.
        /// </summary>
        /// <returns>True if success, False - if any error occured.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Settings_Save([Localizable(false)] string filename)
        {
            // Any exception from serializing, deleting or writing is caught below and turned into
            // a false return.
            try
            {
                // The settings text is built before the existing file is touched, so if
                // SettingsSave throws or returns something that is not a string, the old file
                // stays in place.
                string settingsText = (string)SettingsSave();

                // An existing file is deleted first. If the later write fails, the previous file
                // is already gone and the method returns false.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                // This normally holds right after the delete. For a null or empty filename
                // File.Exists returns false, and File.CreateText then throws, which leads to the
                // catch.
                if (!File.Exists(filename))
                {
                    // File.CreateText writes UTF-8 text, and the using block closes the writer
                    // even if Write throws, so the handle is released before the catch runs.
                    using (StreamWriter sw = File.CreateText(filename))
                    {
                        sw.Write(settingsText);
                    }
                }

                // True is returned once the steps above have run without throwing.
                return true;
            }
            catch
            {
                // Every exception type is caught here, and the error message member is the same
                // whatever the cause.
                Cwrq9A2HZC.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.hCxRkngESi());
                return false;
            }
        }

        #endregion

        #region Decklink Output

        /// <summary>
        /// Get Decklink output video processing amplifier properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DecklinkRendererProps Decklink_Output_GetVideoProps()
        {
            // Returns null when decklinkOutputRenderer is not set, so callers must handle a null result rather
            // than expect an exception.
            if (this.decklinkOutputRenderer != null)
            {
                // The renderer is asked for its properties on every call; no result is kept in
                // this class.
                return this.decklinkOutputRenderer.GetVideoQualProps();
            }
            return null;
        }

        /// <summary>
        /// Get Decklink output audio processing amplifier properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DecklinkRendererProps Decklink_Output_GetAudioProps()
        {
            // Like the video getter, this returns null instead of throwing when
            // decklinkOutputRenderer is not set.
            if (this.decklinkOutputRenderer != null)
            {
                // Forwards to GetAudioQualProps on the same renderer that the video getter uses.
                return this.decklinkOutputRenderer.GetAudioQualProps();
            }
            return null;
        }
        #endregion
    }

}
