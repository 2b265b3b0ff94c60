/*
 * Turns video files into fingerprints and compares or searches them. Each fingerprint method
 * decodes the file with a SimplePlayer that has no renderer. It feeds every RGB24 frame inside the
 * requested time window to a native compare or search accumulator, optionally cropping it,
 * blacking out ignored areas and resizing it first. It then builds a byte array and wraps it in a
 * VFPFingerPrint. The calling thread blocks in a polling loop until the frame, stop or error
 * handler clears a captured flag. Compare and Search work on those byte arrays, CompareVideoFiles
 * chains both steps, and the Async variants run the blocking methods on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using VisioForge.VideoFingerPrinting.Sources;
using VisioForge.Types;
using VisioForge.Tools.MediaInfo;
using VisioForge.VideoFingerPrinting.Sources.MFP;
using VisioForge.Shared.MFP;
using System.Runtime.InteropServices;
using NLog;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Threading;

namespace VisioForge.VideoFingerPrinting
{
    /// <summary>
    /// Video fingerprint SDK.
    /// </summary>
    public static class VFPAnalyzer
    {
        /// <summary>
        /// Static and shared by every call: when it is non-empty, each player created by the two
        /// fingerprint methods runs in debug mode and is given this directory.
        /// </summary>
        public static string DebugDir { get; set; }

        /// <summary>
        /// Sets SDK license key.
        /// </summary>
        /// <param name="vfpLicense">VFP license code.</param>
        public static void SetLicenseKey(string vfpLicense)
        {
            // Forwards to VFPAPI, which passes the key to the 32-bit or 64-bit native library
            // depending on IntPtr.Size.
            VFPAPI.VFPSetLicenseKey(vfpLicense);
        }

        /// <summary>
        /// Returns fingerprint object for file using compare method (VFPDataCompare).
        /// </summary>
        /// <param name="source">Fingerprint source</param>
        /// <param name="errorDelegate">Error message callback.</param>
        /// <param name="progressDelegate">Progress callback.</param>
        /// <returns>Fingerprint object</returns>
        public static async Task<VFPFingerPrint> GetComparingFingerprintForVideoFileAsync(VFPFingerprintSource source, VFPErrorCallback errorDelegate = null, VFPProgressCallback progressDelegate = null)
        {
            // Runs the blocking method, including its polling wait, on a thread-pool thread.
            return await Task.Run(() =>
            {
                return GetComparingFingerprintForVideoFile(source, errorDelegate, progressDelegate);
            });
        }

        /// <summary>
        /// Returns fingerprint object for file using compare method (VFPDataCompare).
        /// </summary>
        /// <param name="source">Fingerprint source</param>
        /// <param name="errorDelegate">Error message callback.</param>
        /// <param name="progressDelegate">Progress callback.</param>
        /// <returns>Fingerprint object</returns>
        public static VFPFingerPrint GetComparingFingerprintForVideoFile(VFPFingerprintSource source, VFPErrorCallback errorDelegate = null, VFPProgressCallback progressDelegate = null)
        {
            // Captured by the player's event lambdas below; the error handler sets it, and the
            // wait loop and the final result branch both read it.
            bool error = false;
            string tmpErrorMessage = null;

            // Decided before StopTime is clamped: a zero StopTime means the whole file is
            // fingerprinted.
            bool entireFile = source.StopTime == TimeSpan.Zero;

            var mInfo = new MediaInfoReader();
            mInfo.Filename = source.Filename;
            mInfo.ReadFileInfo(true);

            // A file with no readable video stream is rejected here; this is the only path in this
            // method that reports through errorDelegate.
            if (mInfo.Video_Streams_Count() == 0)
            {
                if (errorDelegate != null)
                {
                    errorDelegate("Unable to read file information.");
                }

                return null;
            }

            int videoWidth = mInfo.Video_Width();
            int videoHeight = mInfo.Video_Height();
            double frameRate = mInfo.Video_FrameRate();

            var duration = TimeSpan.FromMilliseconds(mInfo.Video_DurationMSec());
            // The result's OriginalDuration is the full media length, whatever window is
            // fingerprinted.
            var origDuration = duration;

            // Clamps the caller's StopTime in place, so the source object is changed. Example:
            // media 120 s, StartTime 10 s and StopTime 200 s give StopTime 120 s and a 110 s
            // window.
            if (source.StopTime > duration)
            {
                source.StopTime = duration;
            }

            TimeSpan sourceDuration = source.StopTime - source.StartTime;

            // Whole-file mode uses the full media length even when StartTime is not zero;
            // otherwise the window is capped at the media length.
            if (entireFile)
            {
                duration = TimeSpan.FromMilliseconds(mInfo.Video_DurationMSec());
            }
            else
            {
                if (sourceDuration > TimeSpan.FromMilliseconds(mInfo.Video_DurationMSec()))
                {
                    duration = TimeSpan.FromMilliseconds(mInfo.Video_DurationMSec());
                }
                else
                {
                    duration = sourceDuration;
                }
            }

            // check duration
            if (duration == TimeSpan.Zero)
            {
                // A zero-length window ends here without notifying errorDelegate.
                return null;
            }

            // create decoder
            var player = new SimplePlayer(null);
            player.Filename = source.Filename;
            // With no renderer, frames only reach the OnVideoFrame handler.
            player.Video_Renderer = VFVideoRendererInternal.None;

            var FileNameExtn = Path.GetExtension(source.Filename)?.ToLowerInvariant();
            // WMV files always use the DirectShow engine, and this overwrites the caller's Engine
            // choice.
            if (FileNameExtn == ".wmv")
            {
                source.Engine = VFSimplePlayerEngine.DirectShow;
            }

            player.Engine = source.Engine;

            player.MaximalSpeedPlayback = true;

            if (!String.IsNullOrEmpty(DebugDir))
            {
                player.Debug_Dir = DebugDir;
                player.Debug_Mode = true;
            }

            // The native compare state is sized from the window in whole seconds, so 110.7 s
            // becomes 110. It is released with data.Free() on both exit paths below.
            var data = new VFPCompareData((int)duration.TotalSeconds);

            // Cleared by the frame, stop or error handler to end the wait loop below.
            bool inUse = true;

            // Working buffers are allocated lazily by the frame handler and freed after playback
            // stops.
            IntPtr cropBuffer = IntPtr.Zero;
            IntPtr resizeBuffer = IntPtr.Zero;
            IntPtr tempResizeBuffer = IntPtr.Zero;

            player.OnVideoFrame += (sender, args) =>
            {
                var positionTime = TimeSpan.FromSeconds(args.SampleTime);

                // Frames earlier than StartTime are dropped without reporting progress.
                if (positionTime < source.StartTime)
                {
                    return;
                }

                // Only frames inside [StartTime, StartTime + duration) are fingerprinted; the
                // first frame at or past the end clears inUse instead.
                if (positionTime - source.StartTime < duration)
                {
                    if (duration.TotalMilliseconds > 0 && progressDelegate != null)
                    {
                        // Percentage of the window done: position 65 s, StartTime 10 s and
                        // duration 110 s give 55 / 110 * 100 = 50.
                        int progress = (int)((positionTime - source.StartTime).TotalMilliseconds / duration.TotalMilliseconds * 100.0d);
                        progressDelegate(progress);
                    }

                    // A crop or resize request routes the frame through packed working buffers;
                    // otherwise the decoder buffer is used directly.
                    if (source.CustomResolution != Size.Empty || !VFRectHelper.IsEmpty(source.CustomCropSize))
                    {
                        // process with cropping/resizing
                        IntPtr processedBuffer = args.Buffer;
                        int sourceWidth = args.Width;
                        int sourceHeight = args.Height;

                        // crop image
                        if (!VFRectHelper.IsEmpty(source.CustomCropSize))
                        {
                            // Cropped size: a 1920-pixel-wide frame with Left 100 and Right 100
                            // leaves 1720 columns.
                            var cropWidth = sourceWidth - source.CustomCropSize.Left - source.CustomCropSize.Right;
                            var cropHeight = sourceHeight - source.CustomCropSize.Top - source.CustomCropSize.Bottom;

                            if (cropBuffer == IntPtr.Zero)
                            {
                                // Allocated once, at 3 bytes per RGB24 pixel of the first frame's
                                // cropped size, and reused for every later frame.
                                cropBuffer = Marshal.AllocCoTaskMem(cropWidth * cropHeight * 3);
                            }

                            VisioForge.VideoFingerPrinting.Sources.MFP.MFP.Crop24(processedBuffer, (uint)sourceWidth, (uint)sourceHeight, cropBuffer, source.CustomCropSize);

                            sourceWidth = cropWidth;
                            sourceHeight = cropHeight;
                            processedBuffer = cropBuffer;
                        }

                        // filling removed areas

                        foreach (var ignoredArea in source.IgnoredAreas)
                        {
                            // Ignored areas are blacked out after cropping, so their coordinates
                            // apply to the cropped image.
                            VisioForge.VideoFingerPrinting.Sources.MFP.MFP.FillColor(processedBuffer, sourceWidth, sourceHeight, ignoredArea, 0);
                        }

                        // resizing if required

                        if (source.CustomResolution != Size.Empty)
                        {
                            if (resizeBuffer == IntPtr.Zero)
                            {
                                // Sized once from CustomResolution. tempResizeBuffer is passed by
                                // ref, so scratch memory set by the resizer carries over to later
                                // frames and is freed after playback.
                                resizeBuffer = Marshal.AllocCoTaskMem(source.CustomResolution.Width * source.CustomResolution.Height * 3);
                            }

                            int resizeTempLen = 0;
                            VisioForge.VideoFingerPrinting.Sources.MFP.MFP.ResizeRGB24(processedBuffer, sourceWidth, sourceHeight, resizeBuffer, source.CustomResolution.Width, source.CustomResolution.Height, VFResizeMode.Bilinear,
                                ref tempResizeBuffer, ref resizeTempLen);

                            sourceWidth = source.CustomResolution.Width;
                            sourceHeight = source.CustomResolution.Height;
                            processedBuffer = resizeBuffer;
                        }

                        // Working buffers are tightly packed, so the stride is width * 3; the
                        // timestamp passed is relative to StartTime.
                        VFPCompare.Process(processedBuffer, sourceWidth, sourceHeight, sourceWidth * 3, positionTime - source.StartTime, ref data);
                    }
                    else
                    {
                        // Without a crop or resize, ignored areas are filled directly in the
                        // decoder's frame buffer.
                        if (source.IgnoredAreas.Count > 0)
                        {
                            foreach (var ignoredArea in source.IgnoredAreas)
                            {
                                VisioForge.VideoFingerPrinting.Sources.MFP.MFP.FillColor(args.Buffer, args.Width, args.Height, ignoredArea, 0);
                            }
                        }

                        // The decoder buffer's stride comes from ImageHelper.GetStrideRGB24 rather
                        // than width * 3.
                        VFPCompare.Process(args.Buffer, args.Width, args.Height, ImageHelper.GetStrideRGB24(args.Width), positionTime - source.StartTime, ref data);
                    }
                }
                else
                {
                    // stop requested
                    inUse = false;
                }
            };

            player.OnStop += (a, b) =>
            {
                // End of stream also ends the wait.
                inUse = false;
            };

            player.OnError += (sender, args) =>
            {
                // Messages containing FULL are ignored; any Error-level message stops processing
                // and makes the method return null.
                if (args.Message.Contains("FULL"))
                {
                    return;
                }

                if (args.Level == DebugLevel.Error)
                {
                    tmpErrorMessage = args.Message + " | " + args.CallSite;
                    error = true;
                    inUse = false;
                }
            };

            player.Start();
            // The seek is issued after Start; the frame handler still filters by StartTime, so
            // earlier frames are discarded.
            player.Position_Set_Time(source.StartTime);

            // Blocks the calling thread, polling every 100 ms and pumping Windows messages with
            // Application.DoEvents, until a handler clears inUse or sets error.
            while (inUse && !error)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }

            player.Stop();

            if (progressDelegate != null)
            {
                // 100 is reported even when an error ended playback.
                progressDelegate(100);
            }

            // free resources

            if (cropBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(cropBuffer);
                cropBuffer = IntPtr.Zero;
            }

            if (resizeBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(resizeBuffer);
                resizeBuffer = IntPtr.Zero;
            }

            if (tempResizeBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(tempResizeBuffer);
                tempResizeBuffer = IntPtr.Zero;
            }

            // On success the native data is built, copied into a managed array and wrapped with
            // the media-info width, height and frame rate, not the cropped or resized size.
            if (!error)
            {
                long iLen = 0;
                // Build returns a CoTaskMem copy of the native result, with its byte length in
                // iLen.
                IntPtr ptr = VFPCompare.Build(out iLen, ref data);

                var bytes = new byte[iLen];
                var result = new VFPFingerPrint
                {
                    Data = bytes,
                    OriginalFilename = source.Filename,
                    OriginalDuration = origDuration,
                    Duration = duration,
                    ID = Guid.NewGuid(),
                    Width = videoWidth,
                    Height = videoHeight,
                    FrameRate = frameRate,
                };

                // Fills the array that Data already references, so the result holds the
                // fingerprint bytes.
                Marshal.Copy(ptr, bytes, 0, (int)iLen);

                data.Free();

                player.Dispose();

                return result;
            }

            // On the error path the native state and the player are still released before null is
            // returned.
            data.Free();

            player.Dispose();

            return null;
        }

        /// <summary>
        /// Returns fingerprint object for file using search method (VFPSearch).
        /// </summary>
        /// <param name="source">Fingerprint source</param>
        /// <param name="errorDelegate">Error message callback.</param>
        /// <param name="progressDelegate">Progress callback.</param>
        /// <returns>Fingerprint object</returns>
        public static async Task<VFPFingerPrint> GetSearchFingerprintForVideoFileAsync(VFPFingerprintSource source, VFPErrorCallback errorDelegate = null, VFPProgressCallback progressDelegate = null)
        {
            // Thread-pool wrapper, as for the compare variant.
            return await Task.Run(() =>
            {
                return GetSearchFingerprintForVideoFile(source, errorDelegate, progressDelegate);
            });
        }

        /// <summary>
        /// Returns fingerprint object for file using search method (VFPSearch).
        /// </summary>
        /// <param name="source">Fingerprint source</param>
        /// <param name="errorDelegate">Error message callback.</param>
        /// <param name="progressDelegate">Progress callback.</param>
        /// <returns>Fingerprint object</returns>
        public static VFPFingerPrint GetSearchFingerprintForVideoFile(VFPFingerprintSource source, VFPErrorCallback errorDelegate = null, VFPProgressCallback progressDelegate = null)
        {
            bool error = false;

            // Unlike the compare method, the window is StopTime - StartTime with no clamping to
            // the media length, so a zero StopTime with a zero StartTime is rejected here.
            var duration = source.StopTime - source.StartTime;

            // check duration
            if (duration == TimeSpan.Zero)
            {
                if (errorDelegate != null)
                {
                    // Reported through errorDelegate before returning null.
                    errorDelegate("Video stream duration is 0");
                }

                return null;
            }

            // create decoder
            var player = new SimplePlayer(null);
            player.Filename = source.Filename;
            player.Video_Renderer = VFVideoRendererInternal.None;

            var FileNameExtn = Path.GetExtension(source.Filename)?.ToLowerInvariant();
            if (FileNameExtn == ".wmv")
            {
                source.Engine = VFSimplePlayerEngine.DirectShow;
            }

            player.Engine = source.Engine;
            player.MaximalSpeedPlayback = true;

            if (!String.IsNullOrEmpty(DebugDir))
            {
                player.Debug_Dir = DebugDir;
                player.Debug_Mode = true;
            }

            // get media info
            var mInfo = new MediaInfoReader();

            // Media info is read only for the frame rate stored in the result.
            mInfo.Filename = source.Filename;
            mInfo.ReadFileInfo(true);

            // Native search state sized by the window as a TimeSpan; it is freed on both exit
            // paths.
            var searchData = new VFPSearchData(duration);

            bool inUse = true;
            // Counts frames whose timestamp equals the previous frame's and is never reset.
            // lastStopValue starts at zero, so a first frame at 0 s already counts once.
            int sameStopValue = 0;

            TimeSpan lastStopValue = TimeSpan.Zero;

            long frameNumber = 0;

            IntPtr cropBuffer = IntPtr.Zero;
            IntPtr resizeBuffer = IntPtr.Zero;
            IntPtr tempResizeBuffer = IntPtr.Zero;

            // Declared outside the handler so the result records the size of the last processed
            // frame after crop and resize; they stay 0 if no frame is processed.
            int sourceWidth = 0, sourceHeight = 0;

            player.OnVideoFrame += (sender, args) =>
            {
                var positionTime = TimeSpan.FromSeconds(args.SampleTime);

                if (positionTime == lastStopValue)
                {
                    sameStopValue++;
                }
                else
                {
                    lastStopValue = positionTime;
                }

                // Processing stops at a sample time at or past StopTime, or after five repeated
                // timestamps in total. Frames before StartTime pass this test but are not
                // processed.
                if ((TimeSpan.FromSeconds(args.SampleTime) < source.StopTime) && (sameStopValue < 5))
                {
                    frameNumber++;

                    // Only frames at or after StartTime are fed to the search state.
                    if ((positionTime - source.StartTime) >= TimeSpan.Zero)
                    {
                        if (duration > TimeSpan.Zero && progressDelegate != null)
                        {
                            // Same percentage formula as the compare method; the duration check
                            // guards the division.
                            int progress = (int)((positionTime - source.StartTime).TotalMilliseconds / duration.TotalMilliseconds * 100.0d);
                            progressDelegate(progress);
                        }

                        if (source.CustomResolution != Size.Empty || !VFRectHelper.IsEmpty(source.CustomCropSize))
                        {
                            // process with cropping/resizing

                            IntPtr processedBuffer = args.Buffer;
                            sourceWidth = args.Width;
                            sourceHeight = args.Height;

                            // crop image

                            if (!VFRectHelper.IsEmpty(source.CustomCropSize))
                            {
                                var cropWidth = sourceWidth - source.CustomCropSize.Left - source.CustomCropSize.Right;
                                var cropHeight = sourceHeight - source.CustomCropSize.Top - source.CustomCropSize.Bottom;

                                if (cropBuffer == IntPtr.Zero)
                                {
                                    // Allocated once, at 3 bytes per pixel of the first frame's
                                    // cropped size.
                                    cropBuffer = Marshal.AllocCoTaskMem(cropWidth * cropHeight * 3);
                                }

                                VisioForge.VideoFingerPrinting.Sources.MFP.MFP.Crop24(processedBuffer, (uint)sourceWidth, (uint)sourceHeight, cropBuffer, source.CustomCropSize);

                                sourceWidth = cropWidth;
                                sourceHeight = cropHeight;
                                processedBuffer = cropBuffer;
                            }

                            // filling removed areas

                            foreach (var ignoredArea in source.IgnoredAreas)
                            {
                                // Filling follows the crop, so area coordinates apply to the
                                // cropped image.
                                VisioForge.VideoFingerPrinting.Sources.MFP.MFP.FillColor(processedBuffer, sourceWidth, sourceHeight, ignoredArea, 0);
                            }

                            // resizing if required

                            if (source.CustomResolution != Size.Empty)
                            {
                                if (resizeBuffer == IntPtr.Zero)
                                {
                                    resizeBuffer = Marshal.AllocCoTaskMem(source.CustomResolution.Width * source.CustomResolution.Height * 3);
                                }

                                int resizeTempLen = 0;
                                VisioForge.VideoFingerPrinting.Sources.MFP.MFP.ResizeRGB24(processedBuffer, sourceWidth, sourceHeight, resizeBuffer, source.CustomResolution.Width, source.CustomResolution.Height, VFResizeMode.Bilinear,
                                    ref tempResizeBuffer, ref resizeTempLen);

                                sourceWidth = source.CustomResolution.Width;
                                sourceHeight = source.CustomResolution.Height;
                                processedBuffer = resizeBuffer;
                            }

                            // use changed bit stride
                            VFPSearch.Process(processedBuffer, sourceWidth, sourceHeight, sourceWidth * 3, positionTime - source.StartTime, ref searchData);
                        }
                        else
                        {
                            sourceWidth = args.Width;
                            sourceHeight = args.Height;

                            foreach (var ignoredArea in source.IgnoredAreas)
                            {
                                // Fills ignored areas in the decoder's own buffer.
                                VisioForge.VideoFingerPrinting.Sources.MFP.MFP.FillColor(args.Buffer, sourceWidth, sourceHeight, ignoredArea, 0);
                            }

                            VFPSearch.Process(args.Buffer, args.Width, args.Height, ImageHelper.GetStrideRGB24(args.Width), positionTime - source.StartTime, ref searchData);
                        }
                    }
                }
                else
                {
                    // Reached past StopTime or after five repeated timestamps; this ends the wait
                    // loop.
                    inUse = false;
                }
            };

            player.OnStop += (a, b) =>
            {
                inUse = false;
            };

            player.OnError += (sender, args) =>
            {
                // Unlike the compare method, Error-level messages go to errorDelegate at once,
                // from inside the player's event.
                if (args.Message.Contains("FULL"))
                {
                    return;
                }

                if (args.Level == DebugLevel.Error)
                {
                    error = true;
                    inUse = false;

                    if (errorDelegate != null)
                    {
                        errorDelegate(args.Message + " | " + args.CallSite);
                    }
                }
            };

            player.Start();
            player.Position_Set_Time(source.StartTime);

            // Same blocking wait as in the compare method: 100 ms polls with message pumping.
            while (inUse && !error)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }

            player.Stop();

            if (progressDelegate != null)
            {
                progressDelegate(100);
            }

            if (cropBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(cropBuffer);
                cropBuffer = IntPtr.Zero;
            }

            if (resizeBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(resizeBuffer);
                resizeBuffer = IntPtr.Zero;
            }

            if (tempResizeBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(tempResizeBuffer);
                tempResizeBuffer = IntPtr.Zero;
            }

            if (!error)
            {
                long iLen = 0;
                IntPtr ptr = VFPSearch.Build(out iLen, ref searchData);

                var bytes = new byte[iLen];
                // Width and Height come from the last processed frame, OriginalDuration is copied
                // from the source, and IgnoredAreas refers to the same list as the source.
                var result = new VFPFingerPrint
                {
                    Data = bytes,
                    OriginalFilename = source.Filename,
                    OriginalDuration = source.OriginalDuration,
                    Duration = duration,
                    ID = Guid.NewGuid(),
                    Width = sourceWidth,
                    Height = sourceHeight,
                    FrameRate = mInfo.Video_FrameRate(),
                    IgnoredAreas = source.IgnoredAreas,
                };

                Marshal.Copy(ptr, bytes, 0, (int)iLen);

                searchData.Free();

                player.Dispose();

                return result;
            }

            searchData.Free();

            player.Dispose();

            return null;
        }

        /// <summary>
        /// Compares two fingerprint objects. Returns comparison result (int.MaxValue if a fingerprint is missing).
        /// </summary>
        /// <param name="fp1">Fingerprint 1 (reference).</param>
        /// <param name="fp2">Fingerprint 2 (query).</param>
        /// <param name="shift">Comparison shift.</param>
        /// <returns>Difference value.</returns>
        public static int Compare(VFPFingerPrint fp1, VFPFingerPrint fp2, TimeSpan shift)
        {
            // A missing fingerprint yields int.MaxValue, which CompareVideoFiles treats as not
            // matching.
            if (fp1 == null || fp2 == null)
            {
                return int.MaxValue;
            }

            // The shift is truncated to whole seconds (2.9 s becomes 2) and becomes the last
            // native argument; the double result is truncated to int.
            return (int)VFPCompare.Compare(fp1, fp2, (int)shift.TotalSeconds);
        }

        /// <summary>
        /// Searches fingerprint fp2 inside fp1.
        /// </summary>
        /// <param name="fp1">Fingerprint data (reference).</param>
        /// <param name="fp2">Fingerprint data created by GetSearchFingerprintForVideoFile (query).</param>
        /// <param name="duration">Time shift.</param>
        /// <param name="maxDifference">Maximal difference.</param>
        /// <param name="allowMultipleFragments">Allow multiple fragments search.</param>
        /// <returns>The search result will be a list of shifts for the fp2, where the correlation was better than max difference.</returns>
        public static async Task<List<TimeSpan>> SearchAsync(VFPFingerPrint fp1, VFPFingerPrint fp2, TimeSpan duration, int maxDifference, bool allowMultipleFragments)
        {
            return await Task.Run(() =>
            {
                return Search(fp1, fp2, duration, maxDifference, allowMultipleFragments);
            });
        }

        /// <summary>
        /// Searches fingerprint fp2 inside fp1.
        /// </summary>
        /// <param name="fp1">Fingerprint data (reference).</param>
        /// <param name="fp2">Fingerprint data created by GetSearchFingerprintForVideoFile (query).</param>
        /// <param name="duration">Time shift.</param>
        /// <param name="maxDifference">Maximal difference.</param>
        /// <param name="allowMultipleFragments">Allow multiple fragments search.</param>
        /// <returns>The search result will be a list of shifts for the fp2, where the correlation was better than max difference.</returns>
        public static List<TimeSpan> Search(VFPFingerPrint fp1, VFPFingerPrint fp2, TimeSpan duration, int maxDifference, bool allowMultipleFragments)
        {
            var result = new List<TimeSpan>();

            // Null inputs give an empty list, not an error.
            if (fp1 == null || fp2 == null)
            {
                return result;
            }

            // Gap in whole seconds, at least 1, added after each hit before searching again: 10.5
            // s gives 10 and 0.4 s gives 1.
            int maxS = Math.Max(1, (int)(duration.TotalMilliseconds / 1000));

            int shift = 0;
            double diff;
            // The native search returns int.MaxValue when nothing lies within maxDifference; diff
            // is not read here.
            shift = VFPSearch.Search(fp1, 0, fp2, 0, out diff, maxDifference);
            if (shift != int.MaxValue)
            {
                result.Add(TimeSpan.FromSeconds(shift));
            }

            if (allowMultipleFragments)
            {
                // Each repeat passes shift + maxS as the skip beside fp2, so a hit at 42 with maxS
                // 10 continues at 52, until no further hit is found.
                while (shift != int.MaxValue)
                {
                    shift = VFPSearch.Search(fp1, 0, fp2, shift + maxS, out diff, maxDifference);
                    if (shift != int.MaxValue)
                    {
                        result.Add(TimeSpan.FromSeconds(shift));
                    }
                }
            }

            return result;
        }

        public static bool CompareVideoFiles(VFPFingerprintSource file1, VFPFingerprintSource file2, TimeSpan shift, VFPErrorCallback errorCallback, int threshold = 500)
        {
            // Fingerprints are built one after another on the calling thread. If either one is
            // null, Compare returns int.MaxValue and the result is false.
            var fp1 = GetComparingFingerprintForVideoFile(file1, errorCallback, null);
            var fp2 = GetComparingFingerprintForVideoFile(file2, errorCallback, null);

            var value = Compare(fp1, fp2, shift);

            // True only when the difference is below threshold, which is 500 by default.
            return value < threshold;
        }

        public static async Task<bool> CompareVideoFilesAsync(VFPFingerprintSource file1, VFPFingerprintSource file2, TimeSpan shift, VFPErrorCallback errorCallback, int threshold = 500)
        {
            // Runs the blocking comparison on the thread pool.
            return await Task.Run(() => CompareVideoFiles(file1, file2, shift, errorCallback, threshold));
        }
    }
}
