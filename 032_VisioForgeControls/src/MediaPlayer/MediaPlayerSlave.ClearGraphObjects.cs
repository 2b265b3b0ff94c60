/*
 * Tears down a media playback graph and everything attached to it. It stops the graph, removes its
 * filters, and detaches and releases the screens. It unsubscribes this instance's handlers from
 * the helper filters, disposes the managed filter wrappers and releases the COM interfaces, then
 * zeroes the stream counters. After StopGraph, each release step sits in its own try/catch that
 * swallows errors, so one failing object does not stop the rest from being freed. The graph
 * interface itself is released near the end, and the event watcher is stopped last.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
	public sealed partial class MediaPlayerSlave : IDisposable
	{
		/// <summary>
		/// Takes no arguments and reports nothing to its caller. The outer catch swallows any
		/// exception that escapes, so callers cannot tell whether cleanup finished.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClearGraphObjects()
		{
			try
			{
				// StopGraph has no inner try of its own. If it throws, control jumps straight to
				// the outer catch, and every release step below is skipped, including the counter
				// reset.
				this.StopGraph();
				try
				{
					if (filterGraph != null)
					{
						// Filters are removed while filterGraph is still held. The graph reference
						// itself is only released further down, so this removal has to come before
						// that release.
						this.RemoveAllFilters(filterGraph);
					}
				}
				catch
				{
				}
				try
				{
					if (mainScreen != null)
					{
						// The screen is detached and released before it is disposed. The field is
						// nulled last, so a repeat call finds nothing to release.
						DetachScreen(mainScreen);
						ReleaseScreen(mainScreen);
						mainScreen.Dispose();
						mainScreen = null;
					}
				}
				catch
				{
				}
				try
				{
					for (int i = 0; i < multiScreenItems.Count; i++)
					{
						// Only items whose renderer lookup returns non-null are detached and
						// released. The list is still cleared afterwards, so items without a
						// renderer are dropped without a release call.
						if (GetScreenRenderer(multiScreenItems[i]) != null)
						{
							DetachScreen(multiScreenItems[i].Screen);
							ReleaseScreen(multiScreenItems[i].Screen);
							this.ReleaseScreenRenderer(this.GetScreenRenderer(multiScreenItems[i]));
							multiScreenItems[i].Screen = null;
						}
					}
					multiScreenItems.Clear();
				}
				catch
				{
				}
				try
				{
					if (barcodeReader != null)
					{
						// The handler is removed before the reference is dropped, so the reader no
						// longer calls BarcodeReader_OnBarcode on this instance.
						barcodeReader.OnBarcode -= this.BarcodeReader_OnBarcode;
						barcodeReader = null;
					}
				}
				catch
				{
				}
				try
				{
					// Reverse playback is stopped only while its flag reports it enabled.
					if (ReversePlayback_Enabled)
					{
						this.StopReversePlayback();
					}
				}
				catch
				{
				}
				try
				{
					if (audioLevelMeter != null)
					{
						// All three subscriptions are removed before ReleaseAudioLevelMeter runs,
						// so no volume, FFT or maximum callbacks reach this instance during or
						// after release.
						audioLevelMeter.OnAudioVolume -= this.AudioLevelMeter_OnAudioVolume;
						audioLevelMeter.OnFFTCalculated -= this.AudioLevelMeter_OnFFTCalculated;
						audioLevelMeter.OnMaximumCalculated -= this.AudioLevelMeter_OnMaximumCalculated;
						ReleaseAudioLevelMeter(audioLevelMeter);
						audioLevelMeter = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoProcessor != null)
					{
						// The processor is released through ReleaseVideoProcessor first and then
						// disposed as a managed object. The same release-then-dispose pair is used
						// for the audio processor and the frame grabber.
						ReleaseVideoProcessor(videoProcessor);
						videoProcessor.Dispose();
						videoProcessor = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoSourceOverlay != null)
					{
						// The overlay's contents are cleared before the underlying filter wrapper
						// is disposed.
						videoSourceOverlay.Clear();
						((DSBaseFilter)videoSourceOverlay).Dispose();
						videoSourceOverlay = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioProcessor != null)
					{
						ReleaseAudioProcessor(audioProcessor);
						audioProcessor.Dispose();
						audioProcessor = null;
					}
				}
				catch
				{
				}
				try
				{
					if (frameGrabber != null)
					{
						ReleaseFrameGrabber(frameGrabber);
						frameGrabber.Dispose();
						frameGrabber = null;
					}
				}
				catch
				{
				}
				try
				{
					if (snapshotHelper != null)
					{
						snapshotHelper.Dispose();
						snapshotHelper = null;
					}
				}
				catch
				{
				}
				try
				{
					if (motionDetector != null)
					{
						// The motion callback is detached before disposal so
						// MotionDetector_OnMotion is not raised on a disposed detector.
						motionDetector.OnMotion -= this.MotionDetector_OnMotion;
						motionDetector.Dispose();
						motionDetector = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoMixer != null)
					{
						ReleaseVideoMixer(videoMixer);
						((DSBaseFilter)videoMixer).Dispose();
						videoMixer = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioOutputDevice != null)
					{
						// Audio output is stopped before its object is released.
						StopAudioOutput(this.audioOutputDevice);
						this.ReleaseObject(audioOutputDevice);
						audioOutputDevice = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoEffectsFilter != null)
					{
						// Effects are cleared first, then the filter is disposed through its
						// DSBaseFilter base.
						videoEffectsFilter.Clear();
						((DSBaseFilter)videoEffectsFilter).Dispose();
						videoEffectsFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioEffectsFilter != null)
					{
						audioEffectsFilter.Clear();
						ReleaseObject(audioEffectsFilter);
						audioEffectsFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					if (customFiltersHost != null)
					{
						customFiltersHost.Clear();
						((DSBaseFilter)customFiltersHost).Dispose();
						customFiltersHost = null;
					}
				}
				catch
				{
				}
				try
				{
					if (sampleGrabberFilter != null)
					{
						ReleaseComInterface(sampleGrabberFilter);
						sampleGrabberFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					// The tracked filter list is emptied only after the filters have been removed
					// from the graph and released above.
					filtersList.Clear();
				}
				catch
				{
				}
				try
				{
					// MultiScreen_Clear runs after multiScreenItems has already been released and
					// cleared by the loop earlier.
					MultiScreen_Clear();
				}
				catch
				{
				}
				try
				{
					mediaInfo = null;
				}
				catch
				{
				}
				try
				{
					streamInfo = null;
				}
				catch
				{
				}
				try
				{
					if (mediaControl != null)
					{
						// Graph control interfaces are freed here one by one, some through
						// Marshal.ReleaseComObject and some through ReleaseComInterface. Each
						// field is nulled afterwards.
						Marshal.ReleaseComObject(mediaControl);
						mediaControl = null;
					}
				}
				catch
				{
				}
				try
				{
					if (mediaEventEx != null)
					{
						ReleaseComInterface(mediaEventEx);
						mediaEventEx = null;
					}
				}
				catch
				{
				}
				try
				{
					if (mediaSeeking != null)
					{
						Marshal.ReleaseComObject(mediaSeeking);
						mediaSeeking = null;
					}
				}
				catch
				{
				}
				try
				{
					if (mediaPosition != null)
					{
						Marshal.ReleaseComObject(mediaPosition);
						mediaPosition = null;
					}
				}
				catch
				{
				}
				try
				{
					if (basicAudio != null)
					{
						Marshal.ReleaseComObject(basicAudio);
						basicAudio = null;
					}
				}
				catch
				{
				}
				try
				{
					if (basicVideo != null)
					{
						ReleaseComInterface(basicVideo);
						basicVideo = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoWindowControl != null)
					{
						Marshal.ReleaseComObject(videoWindowControl);
						videoWindowControl = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoFrameStep != null)
					{
						Marshal.ReleaseComObject(videoFrameStep);
						videoFrameStep = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoRenderer != null)
					{
						ReleaseComInterface(videoRenderer);
						videoRenderer = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioRenderer != null)
					{
						ReleaseComInterface(audioRenderer);
						audioRenderer = null;
					}
				}
				catch
				{
				}
				try
				{
					if (splitterFilter != null)
					{
						ReleaseComInterface(splitterFilter);
						splitterFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					// For URL, RTSP and MPEG2_TS sources the source filter reference is only
					// dropped, with no release call. In every other mode a non-null source filter
					// is passed to Marshal.ReleaseComObject first.
					if ((Source_Mode == VFMediaPlayerSource.URL) || (Source_Mode == VFMediaPlayerSource.RTSP) || (Source_Mode == VFMediaPlayerSource.MPEG2_TS))
					{
						sourceFilter = null;
					}
					else if (sourceFilter != null)
					{
						Marshal.ReleaseComObject(sourceFilter);
						sourceFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					// The source reader is only dereferenced; no release call is made on it.
					sourceReader = null;
				}
				catch
				{
				}
				try
				{
					if (videoDecoder != null)
					{
						Marshal.ReleaseComObject(videoDecoder);
						videoDecoder = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioDecoder != null)
					{
						ReleaseComInterface(audioDecoder);
						audioDecoder = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoColorSpace != null)
					{
						ReleaseComInterface(videoColorSpace);
						videoColorSpace = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioEnhancer != null)
					{
						// The enhancer goes through the audio-processor release path first, then
						// ReleaseObject.
						ReleaseAudioProcessor(audioEnhancer);
						ReleaseObject(audioEnhancer);
						audioEnhancer = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoResizer != null)
					{
						Marshal.ReleaseComObject(videoResizer);
						videoResizer = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioSampleGrabber != null)
					{
						ReleaseComInterface(audioSampleGrabber);
						audioSampleGrabber = null;
					}
				}
				catch
				{
				}
				try
				{
					if (nullVideoRenderer != null)
					{
						Marshal.ReleaseComObject(nullVideoRenderer);
						nullVideoRenderer = null;
					}
				}
				catch
				{
				}
				try
				{
					if (nullAudioRenderer != null)
					{
						ReleaseComInterface(nullAudioRenderer);
						nullAudioRenderer = null;
					}
				}
				catch
				{
				}
				try
				{
					if (teeFilter != null)
					{
						Marshal.ReleaseComObject(teeFilter);
						teeFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioChannelMixer != null)
					{
						// The channel mixer is cleared before its object is released.
						audioChannelMixer.Clear();
						ReleaseObject(audioChannelMixer);
						audioChannelMixer = null;
					}
				}
				catch
				{
				}
				try
				{
					if (smartTeeFilter != null)
					{
						Marshal.ReleaseComObject(smartTeeFilter);
						smartTeeFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoPins != null)
					{
						// Pin collections are released but the fields are not nulled. A later call
						// would pass the same collections to ReleasePins again.
						ReleasePins(videoPins);
					}
				}
				catch
				{
				}
				try
				{
					if (audioPins != null)
					{
						ReleasePins(audioPins);
					}
				}
				catch
				{
				}
				try
				{
					// The stream list is cleared between releasing the video and audio pins and
					// releasing the other pins.
					streamsList.Clear();
				}
				catch
				{
				}
				try
				{
					if (otherPins != null)
					{
						ReleasePins(otherPins);
					}
				}
				catch
				{
				}
				try
				{
					if (subtitleFilter != null)
					{
						ReleaseSubtitleFilter(subtitleFilter);
						((DSBaseFilter)subtitleFilter).Dispose();
						subtitleFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					if (playbackEngineFilter != null)
					{
						// OnStop is unsubscribed before the engine is released and disposed, so
						// PlaybackEngine_OnStop is not invoked during teardown.
						this.playbackEngineFilter.OnStop -= PlaybackEngine_OnStop;
						ReleasePlaybackEngine(playbackEngineFilter);
						((DSBaseFilter)playbackEngineFilter).Dispose();
						playbackEngineFilter = null;
					}
				}
				catch
				{
				}
				try
				{
					if (audioStreamSelect != null)
					{
						Marshal.ReleaseComObject(this.audioStreamSelect);
						audioStreamSelect = null;
					}
				}
				catch
				{
				}
				try
				{
					if (videoStreamSelect != null)
					{
						Marshal.ReleaseComObject(videoStreamSelect);
						videoStreamSelect = null;
					}
				}
				catch
				{
				}
				try
				{
					if (captureGraphBuilder != null)
					{
						Marshal.ReleaseComObject(captureGraphBuilder);
						captureGraphBuilder = null;
					}
				}
				catch
				{
				}
				try
				{
					if (filterGraph != null)
					{
						// The graph is released only after the filters and interfaces that
						// belonged to it have been freed above.
						ReleaseComInterface(filterGraph);
						filterGraph = null;
					}
				}
				catch
				{
				}
				try
				{
					if (eventWatcher != null)
					{
						// The event watcher is stopped after the graph is gone, and its field is
						// left set.
						StopEventWatcher(eventWatcher);
					}
				}
				catch
				{
				}
				// Both counters return to zero whenever control reaches this point. That happens
				// in every case except when StopGraph throws, because all later failures are
				// caught inside their own blocks.
				videoStreamCount = 0;
				audioStreamCount = 0;
			}
			catch
			{
			}
		}
	}
}
