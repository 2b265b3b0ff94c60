/*
 * Tears down the objects held in this instance's fields for a DirectShow-style editing graph, so a
 * new graph can be built. DestroyGraph first resets the stored position and stops the internal
 * timer. It then works through the fields in a fixed order: managed wrappers are cleared and
 * disposed, COM filters and graph interfaces are released, and each field is set to null so a
 * later call skips it. Every resource sits in its own try/catch, so a failure in one step still
 * lets the remaining steps run, and the outer catch lets no exception reach the caller. The eight
 * audio effect slots are refilled with fresh instances instead of being nulled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
	/// <summary>
	/// The VideoEditSlave class.
	/// </summary>
	public sealed partial class VideoEditSlave : IDisposable
	{
		/// <summary>
		/// Destroys graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DestroyGraph()
		{
			// The outer try only guards the few statements outside the inner blocks, because each
			// inner block already swallows its own exceptions.
			try
			{
				// The remembered position is set to zero before anything is released, so it is
				// zero even if every later step fails.
				lastPosition = 0L;
				// The internal timer is halted before any graph object is touched, so the whole
				// teardown below runs with it already stopped.
				StopInternalTimer();

				// Pattern used for the rest of the method: null-check, clear, dispose or release,
				// then null the field. If clear or dispose throws, the field keeps its reference
				// and the failure is ignored.
				try
				{
					if (dsMainScreen != null)
					{
						dsMainScreen.Clear();
						DisposeMainScreen(dsMainScreen);
						dsMainScreen = null;
					}
				}
				catch
				{
				}

				try
				{
					// Only empties the graphFilters collection. Its entries are not disposed in
					// this step.
					graphFilters.Clear();
				}
				catch
				{
				}

				try
				{
					if (sampleGrabber != null)
					{
						ReleaseSampleGrabber(sampleGrabber);
						sampleGrabber = null;
					}
				}
				catch
				{
				}

				try
				{
					if (dsPreview != null)
					{
						dsPreview.Clear();
						dsPreview.Dispose();
						dsPreview = null;
					}
				}
				catch
				{
				}

				try
				{
					// The renderer is cleared through a helper and then disposed through its
					// DSBaseFilter base type before the field is dropped.
					if (videoRenderer != null)
					{
						ClearVideoRenderer(videoRenderer);
						((DSBaseFilter)videoRenderer).Dispose();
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
						audioRenderer.Clear();
						DisposeAudioRenderer(audioRenderer);
						audioRenderer = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoSource != null)
					{
						videoSource.Clear();
						DisposeSource(videoSource);
						videoSource = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoProcessor != null)
					{
						videoProcessor.Clear();
						videoProcessor.Dispose();
						videoProcessor = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioProcessor != null)
					{
						audioProcessor.Clear();
						audioProcessor.Dispose();
						audioProcessor = null;
					}
				}
				catch
				{
				}

				try
				{
					// The muxer is stopped before it is disposed, so disposal never runs on a
					// muxer that this method left running.
					if (muxer != null)
					{
						StopMuxer(muxer);
						DisposeMuxer(muxer);
						muxer = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioSource != null)
					{
						ClearSource(audioSource);
						DisposeSource(audioSource);
						audioSource = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoEffects != null)
					{
						ClearEffect(videoEffects);
						DisposeEffect(videoEffects);
						videoEffects = null;
					}
				}
				catch
				{
				}

				try
				{
					if (barcodeReader != null)
					{
						// Detaching the handler means the reader no longer holds a delegate that
						// points back into this instance. The reader itself is not disposed here,
						// only dropped.
						barcodeReader.OnBarcode -= BarcodeReader_OnBarcode;
						barcodeReader = null;
					}
				}
				catch
				{
				}

				try
				{
					if (resizer != null)
					{
						ClearResizer(resizer);
						DisposeResizer(resizer);
						resizer = null;
					}
				}
				catch
				{
				}

				try
				{
					if (motionDetector != null)
					{
						motionDetector.Dispose();
						motionDetector = null;
					}
				}
				catch
				{
				}

				try
				{
					if (outputWriter != null)
					{
						outputWriter.Clear();
						DisposeOutputWriter(outputWriter);
						outputWriter = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioCompressor != null)
					{
						// RemoveComFilter runs before ReleaseComFilter. This is the only filter in
						// the method that gets that extra step before its release.
						RemoveComFilter(audioCompressor);
						ReleaseComFilter(audioCompressor);
						audioCompressor = null;
					}
				}
				catch
				{
				}

				try
				{
					if (dsRender != null)
					{
						// Removes all filters from dsRender but leaves the field set. The dsRender
						// object itself is released further down, after the other filter fields
						// have been handled.
						FilterGraphTools.RemoveAllFilters(dsRender);
					}
				}
				catch
				{
				}

				try
				{
					if (videoCompressor != null)
					{
						ReleaseComFilter(videoCompressor);
						videoCompressor = null;
					}
				}
				catch
				{
				}

				try
				{
					if (mediaControl != null)
					{
						// Marshal.ReleaseComObject decrements the runtime callable wrapper's
						// reference count. Nulling the field afterwards stops this instance from
						// reaching the released wrapper.
						Marshal.ReleaseComObject(mediaControl);
						mediaControl = null;
					}
				}
				catch
				{
				}

				try
				{
					// Acts only when the earlier audioCompressor block threw before nulling the
					// field. On success, that block has already set the field to null and this
					// check is false.
					if (audioCompressor != null)
					{
						ReleaseComFilter(audioCompressor);
						audioCompressor = null;
					}
				}
				catch
				{
				}

				try
				{
					if (mediaEventEx != null)
					{
						Marshal.ReleaseComObject(mediaEventEx);
						mediaEventEx = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioSplitter != null)
					{
						ReleaseComFilter(audioSplitter);
						audioSplitter = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoSplitter != null)
					{
						ReleaseComFilter(videoSplitter);
						videoSplitter = null;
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
					if (imageOverlay != null)
					{
						ClearOverlay(imageOverlay);
						DisposeEffect(imageOverlay);
						imageOverlay = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoConcat != null)
					{
						videoConcat.Clear();
						((DSCatFilter)videoConcat).Dispose();
						videoConcat = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioConcat != null)
					{
						audioConcat.Clear();
						DisposeFilter(audioConcat);
						audioConcat = null;
					}
				}
				catch
				{
				}

				try
				{
					if (secondAudioConcat != null)
					{
						ClearFilter(secondAudioConcat);
						DisposeFilter(secondAudioConcat);
						secondAudioConcat = null;
					}
				}
				catch
				{
				}

				try
				{
					if (thirdAudioConcat != null)
					{
						thirdAudioConcat.Clear();
						DisposeFilter(thirdAudioConcat);
						thirdAudioConcat = null;
					}
				}
				catch
				{
				}

				try
				{
					if (secondVideoConcat != null)
					{
						ClearFilter(secondVideoConcat);
						((DSCatFilter)secondVideoConcat).Dispose();
						secondVideoConcat = null;
					}
				}
				catch
				{
				}

				try
				{
					if (thirdVideoConcat != null)
					{
						ClearFilter(thirdVideoConcat);
						DisposeFilter(thirdVideoConcat);
						thirdVideoConcat = null;
					}
				}
				catch
				{
				}

				try
				{
					if (fourthVideoConcat != null)
					{
						ClearFilter(fourthVideoConcat);
						((DSCatFilter)fourthVideoConcat).Dispose();
						fourthVideoConcat = null;
					}
				}
				catch
				{
				}

				try
				{
					if (fifthVideoConcat != null)
					{
						ClearFilter(fifthVideoConcat);
						((DSCatFilter)fifthVideoConcat).Dispose();
						fifthVideoConcat = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioEnhancer != null)
					{
						ClearEffect(audioEnhancer);
						DisposeFilter(audioEnhancer);
						audioEnhancer = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoMixer != null)
					{
						ClearMixer(videoMixer);
						DisposeEffect(videoMixer);
						videoMixer = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioMixer != null)
					{
						audioMixer.Clear();
						DisposeEffect(audioMixer);
						audioMixer = null;
					}
				}
				catch
				{
				}

				try
				{
					if (textOverlay != null)
					{
						ClearTextOverlay(textOverlay);
						DisposeEffect(textOverlay);
						textOverlay = null;
					}
				}
				catch
				{
				}

				try
				{
					if (logoOverlay != null)
					{
						ClearLogo(logoOverlay);
						DisposeEffect(logoOverlay);
						logoOverlay = null;
					}
				}
				catch
				{
				}

				try
				{
					if (colorConverter != null)
					{
						colorConverter.Clear();
						((DSBaseFilter)colorConverter).Dispose();
						colorConverter = null;
					}
				}
				catch
				{
				}

				try
				{
					if (basicVideo != null)
					{
						Marshal.ReleaseComObject(basicVideo);
						basicVideo = null;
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
					if (videoWindow != null)
					{
						Marshal.ReleaseComObject(videoWindow);
						videoWindow = null;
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
					if (smartTee != null)
					{
						ReleaseComFilter(smartTee);
						smartTee = null;
					}
				}
				catch
				{
				}

				try
				{
					if (infTee != null)
					{
						ReleaseComFilter(infTee);
						infTee = null;
					}
				}
				catch
				{
				}

				try
				{
					if (graphBuilder != null)
					{
						// The graph builder interface is released here. Each later release runs in
						// its own block, so a failure here does not stop them.
						Marshal.ReleaseComObject(graphBuilder);
						graphBuilder = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoDecoder != null)
					{
						ReleaseComFilter(videoDecoder);
						videoDecoder = null;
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
					if (audioDecoder != null)
					{
						ReleaseComFilter(audioDecoder);
						audioDecoder = null;
					}
				}
				catch
				{
				}

				try
				{
					if (mediaFilter != null)
					{
						Marshal.ReleaseComObject(mediaFilter);
						mediaFilter = null;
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
					if (audioStreamConfig != null)
					{
						Marshal.ReleaseComObject(audioStreamConfig);
						audioStreamConfig = null;
					}
				}
				catch
				{
				}

				try
				{
					if (nullRenderer != null)
					{
						ReleaseComFilter(nullRenderer);
						nullRenderer = null;
					}
				}
				catch
				{
				}

				try
				{
					// Acts only when the first dsMainScreen block threw before nulling the field.
					// Here the object is disposed directly rather than through DisposeMainScreen.
					if (dsMainScreen != null)
					{
						dsMainScreen.Clear();
						dsMainScreen.Dispose();
						dsMainScreen = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioNullRenderer != null)
					{
						ReleaseComFilter(audioNullRenderer);
						audioNullRenderer = null;
					}
				}
				catch
				{
				}

				try
				{
					// Final release of dsRender, in the block that pairs with the earlier
					// RemoveAllFilters call on the same field.
					if (dsRender != null)
					{
						ReleaseComFilter(dsRender);
						dsRender = null;
					}
				}
				catch
				{
				}

				try
				{
					if (sourceReader != null)
					{
						ReleaseComFilter(sourceReader);
						sourceReader = null;
					}
				}
				catch
				{
				}

				try
				{
					// If tracks is null, the foreach throws and the catch skips ClearTracks as
					// well. Otherwise each track is cleared one by one before the collection
					// itself is cleared.
					foreach (VFDESTrack track in tracks)
					{
						ClearTrack(track);
					}

					ClearTracks(tracks);
				}
				catch
				{
				}

				try
				{
					if (pictureOverlay != null)
					{
						ClearLogo(pictureOverlay);
						DisposeEffect(pictureOverlay);
						pictureOverlay = null;
					}
				}
				catch
				{
				}

				try
				{
					if (audioOutput != null)
					{
						// The audio output is stopped before it is disposed.
						StopAudioOutput(audioOutput);
						audioOutput.Dispose();
						audioOutput = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoDenoiser != null)
					{
						videoDenoiser.Clear();
						videoDenoiser.Dispose();
						videoDenoiser = null;
					}
				}
				catch
				{
				}

				try
				{
					if (chromaKey != null)
					{
						// The chroma key is stopped before it is disposed, the same order used for
						// the audio output and the screen capture.
						StopChromaKey(chromaKey);
						chromaKey.Dispose();
						chromaKey = null;
					}
				}
				catch
				{
				}

				try
				{
					if (screenCapture != null)
					{
						// The screen capture is stopped before it is disposed. A throw from either
						// call leaves the field set.
						StopScreenCapture(screenCapture);
						screenCapture.Dispose();
						screenCapture = null;
					}
				}
				catch
				{
				}

				try
				{
					if (subtitleFilter != null)
					{
						ClearSubtitles(subtitleFilter);
						DisposeSubtitles(subtitleFilter);
						subtitleFilter = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoRotate != null)
					{
						videoRotate.Clear();
						DisposeRotate(videoRotate);
						videoRotate = null;
					}
				}
				catch
				{
				}

				try
				{
					if (deinterlace != null)
					{
						deinterlace.Clear();
						deinterlace.Dispose();
						deinterlace = null;
					}
				}
				catch
				{
				}

				try
				{
					if (videoBalance != null)
					{
						videoBalance.Clear();
						DisposeEffect(videoBalance);
						videoBalance = null;
					}
				}
				catch
				{
				}

				try
				{
					// Unlike the other fields, the audio effect slots end up holding a new empty
					// DSAudioEffects rather than null. After a successful pass these slots are
					// non-null again, and a slot that was already null stays null.
					if (audioEffects1 != null)
					{
						audioEffects1.Clear();
						DisposeEffect(audioEffects1);
						audioEffects1 = new DSAudioEffects();
					}
				}
				catch
				{
				}

				try
				{
					if (audioEffects2 != null)
					{
						audioEffects2.Clear();
						DisposeEffect(audioEffects2);
						// If Clear or DisposeEffect throws, the old instance stays in the slot and
						// is not replaced.
						audioEffects2 = new DSAudioEffects();
					}
				}
				catch
				{
				}

				try
				{
					if (audioEffects3 != null)
					{
						// Slots three and four are reset through ResetAudioEffects instead of
						// Clear before disposal. They are still refilled with a fresh instance
						// afterwards.
						ResetAudioEffects(audioEffects3);
						((DSBaseFilter)audioEffects3).Dispose();
						audioEffects3 = new DSAudioEffects();
					}
				}
				catch
				{
				}

				try
				{
					if (audioEffects4 != null)
					{
						ResetAudioEffects(audioEffects4);
						DisposeEffect(audioEffects4);
						audioEffects4 = new DSAudioEffects();
					}
				}
				catch
				{
				}

				try
				{
					if (audioEffects5 != null)
					{
						audioEffects5.Clear();
						DisposeEffect(audioEffects5);
						audioEffects5 = new DSAudioEffects();
					}
				}
				catch
				{
				}

				try
				{
					if (audioEffects6 != null)
					{
						audioEffects6.Clear();
						((DSBaseFilter)audioEffects6).Dispose();
						audioEffects6 = new DSAudioEffects();
					}
				}
				catch
				{
				}

				try
				{
					if (audioEffects7 != null)
					{
						audioEffects7.Clear();
						DisposeEffect(audioEffects7);
						audioEffects7 = new DSAudioEffects();
					}
				}
				catch
				{
				}

				try
				{
					if (audioEffects8 != null)
					{
						audioEffects8.Clear();
						((DSBaseFilter)audioEffects8).Dispose();
						audioEffects8 = new DSAudioEffects();
					}
				}
				catch
				{
				}

				try
				{
					if (audioEncoder != null)
					{
						ReleaseComFilter(audioEncoder);
						audioEncoder = null;
					}
				}
				catch
				{
				}

				try
				{
					if (fileSink != null)
					{
						Marshal.ReleaseComObject(fileSink);
						fileSink = null;
					}
				}
				catch
				{
				}

				try
				{
					if (streamBufferSink != null)
					{
						Marshal.ReleaseComObject(streamBufferSink);
						streamBufferSink = null;
					}
				}
				catch
				{
				}

				try
				{
					// Acts only when the earlier mediaSeeking block threw before nulling the
					// field. Otherwise the field is already null here.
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
					if (positionTimer != null)
					{
						// The position timer is only stopped. Its field keeps its reference,
						// unlike the other resources in this method.
						StopTimer(positionTimer);
					}
				}
				catch
				{
				}

				try
				{
					if (frameBuffer != null)
					{
						// frameBuffer is disposed as the last step, after all the filter and
						// interface fields above have been handled.
						frameBuffer.Dispose();
						frameBuffer = null;
					}
				}
				catch
				{
				}
			}
			catch
			{
			}
		}
	}
}
