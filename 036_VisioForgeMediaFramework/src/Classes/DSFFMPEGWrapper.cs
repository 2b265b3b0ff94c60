using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NLog;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public static class DSFFMPEGWrapper
    {
        private static readonly Logger Logger;

        static DSFFMPEGWrapper()
        {
            Logger = LogManager.GetCurrentClassLogger();
        }

        #region Events

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void MsgCallback(byte[] usrdata, int level, [MarshalAs(UnmanagedType.LPStr)] string msg);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ProgressCallback(byte[] usrdata, int progress);

        public static event EventHandler<ProgressEventArgs> OnProgress;

        public static event EventHandler<EventArgs> OnStop;

        #endregion

        #region Internal methods

        [DllImport("VisioForge_FFMPEG_Core.dll", EntryPoint = "ffmpeg", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern int ffmpeg(
            int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] argv,
            [MarshalAs(UnmanagedType.FunctionPtr)] MsgCallback msg_callback,
            [MarshalAs(UnmanagedType.FunctionPtr)] ProgressCallback progress_callback,
            long srcTotalDuration, byte[] usrdata, IntPtr stopFlag);

        private static IntPtr StopFlag; // variable to store "stop" flag for FFMPEG routines

        private static readonly object StopFlagLock = new object();

        #endregion

        #region Private methods

        private static void StartCore(object args)
        {
            MsgCallback msg_callback;
            ProgressCallback progress_callback;

            // The command is given with a leading "ffmpeg" token, which fills the argv[0] slot the
            // engine's entry point expects.
            var a = (FFMPEGWrapperArgs) args;
            var argv = CommandLineHelper.SplitCommandLineArgument(a.args);
            var argc = argv.Length;

            // Each run allocates its own flag block and frees it when it ends. This field points
            // at the flag of the latest run and is shared by every operation on the class.
            var flag = Marshal.AllocCoTaskMem(4);
            // The engine reads this flag while it runs. It starts at 2 here, and Stop overwrites
            // it with 1, so any value other than 1 means keep going.
            Marshal.Copy(new int[] { 2 }, 0, flag, 1);
            lock (StopFlagLock)
            {
                StopFlag = flag;
            }

            // Progress is raised on the worker thread with a null sender, because the class is
            // static.
            progress_callback = (usrdata, progress) => OnProgress?.Invoke(null, new ProgressEventArgs(progress));

            msg_callback = (usrdata, level, msg) => Logger?.Debug(msg);

            // Blocks this worker thread until the engine returns. The two delegates are locals
            // that stay referenced until the call ends, which keeps them alive while native code
            // can call them.
            ffmpeg(argc, argv, msg_callback, progress_callback, a.sourceDuration, null, flag);

            // Frees the flag after the engine returns and sets it to zero, so a later Stop returns
            // false instead of writing into freed memory.
            lock (StopFlagLock)
            {
                if (StopFlag == flag)
                {
                    StopFlag = IntPtr.Zero;
                }

                Marshal.FreeCoTaskMem(flag);
            }

            // Raised on the worker thread after every run, whether it finished or was stopped.
            // Handlers that touch the UI must marshal back themselves.
            OnStop?.Invoke(null, new EventArgs());
        }

        /// <summary>
        /// Returns as soon as the thread starts, so callers learn of the result only through
        /// OnProgress and OnStop. Only a failure to create or start the thread is logged here.
        /// </summary>
        private static void Start(FFMPEGWrapperArgs args)
        {
            try
            {
                var ts = new System.Threading.Thread(StartCore);
                ts.Start(args);
            }
            catch (Exception ex)
            {
                Logger?.ErrorException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Formats as HH:MM:SS.mmm; for example, 100000 ms gives "00:01:40.000". Only the Hours
        /// component is used, so whole days in the span are not included.
        /// </summary>
        private static string ConvertTimeSpanToFFMPEG(TimeSpan span)
        {
            return span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00") + "." +
                   span.Milliseconds.ToString("000");
        }

        #endregion

        /// <summary>
        /// Cuts file using stream copy technique (very fast, without re-encoding, but may be inaccurate).
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="startTime">The start time of part to cut, milliseconds.</param>
        /// <param name="stopTime">The stop time of part to cut, milliseconds.</param>
        /// <param name="outputFile">The output file.</param>
        /// <returns>True if operation was started (check events to track progress); otherwise false (incorrect command line or file).</returns>
        /// <example>
        /// <para>Cut file without re-encode (copy streams only).</para>
        /// 
        /// <para>This example shows how to cut file without re-encoding it (stream copy technique is used). It is very fast, but frames may be incorrect at the beginning.</para>
        /// 
        /// <para>1) Copy "VisioForge_FFMPEG_Core.dll" to your project output dir (Debug or Release).</para>
        ///
        /// <para>2) First, add this using directive on top of your .cs file</para>
        /// <code>
        /// using VisioForge.MediaFramework.Classes;
        /// </code>
        /// 
        /// <para>3) Then, execute this code in your project</para>
        /// <code>
        /// DSFFMPEGWrapper.CutFile(@"YOURFILE.AVI", 100 * 1000, 200 * 1000, "cutpart1.avi");
        /// </code>
        /// </example>
        public static bool CutFile(string inputFile, long startTime, long stopTime, string outputFile)
        {
            try
            {
                var start = ConvertTimeSpanToFFMPEG(TimeSpan.FromMilliseconds(startTime));
                var stop = ConvertTimeSpanToFFMPEG(TimeSpan.FromMilliseconds(stopTime));

                // Because "-ss" comes after "-i", it seeks in the output, and "-to" is an absolute
                // position. With stream copy, the cut can land on keyframes rather than the exact
                // times.
                var cmd = "ffmpeg -i \"" + inputFile + "\" -ss " + start + " -to " + stop + " -c  copy -async 1 -strict -2 \"" + outputFile + "\"";

                if (File.Exists(outputFile))
                {
                    File.Delete(outputFile);
                }

                // Checked again after the delete, because a file that is locked or read-only can
                // still exist. In that case the method gives up rather than let the engine write
                // over it.
                if (File.Exists(outputFile))
                {
                    Logger?.Error("Unable to delete output file: " + outputFile);
                    return false;
                }
                else
                {
                    // Creates any missing folders on the output path before the engine opens it.
                    Helpers.DSHelper.ForceDirectories(outputFile);
                }                

                var args = new FFMPEGWrapperArgs
                {
                    args = cmd,
                    sourceDuration = stopTime - startTime
                };

                Start(args);
            }
            catch (Exception ex)
            {
                Logger?.ErrorException(ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mux audio and video streams into one file.
        /// </summary>
        /// <param name="sourceStreams">Source streams.</param>
        /// <param name="shortest">Finish the output when the shortest stream ends.</param>
        /// <param name="outputFile">The output file.</param>
        /// <returns>True if operation was started (check events to track progress); otherwise false.</returns>
        public static bool MuxStreams(List<VFVEFFMPEGStream> sourceStreams, bool shortest, string outputFile)
        {
            try
            {
                string cmd = "ffmpeg ";

                foreach (var stream in sourceStreams)
                {
                    cmd += "-i \"" + stream.Filename + "\" ";
                }

                int streamNum = 0;
                foreach (var stream in sourceStreams)
                {
                    // Input order decides the file index, so the Nth "-map" picks stream ID from
                    // the Nth input, such as "1:a".
                    cmd += "-map " + streamNum + ":" + stream.ID + " ";
                    streamNum++;
                }
                cmd += "-c copy ";

                if (shortest)
                    cmd += "-shortest ";

                cmd += "\"" + outputFile + "\"";

                if (File.Exists(outputFile))
                {
                    File.Delete(outputFile);
                }

                if (File.Exists(outputFile))
                {
                    Logger?.Error("Unable to delete output file: " + outputFile);
                    return false;
                }
                else
                {
                    Helpers.DSHelper.ForceDirectories(outputFile);
                }

                // compute duration                
                var miCache = new VFMediaInfoFilesCache();

                // The minimum starts at long.MaxValue so the first file with a stream sets it. If
                // no file has a stream, the value stays there and is reset to 0 below.
                long maxTime = 0;
                long minTime = long.MaxValue;
                foreach (var stream in sourceStreams)
                {
                    var fi = miCache.GetInfo(stream.Filename, false);

                    // Each file's length is read from the stream kind that was asked for, falling
                    // back to the other kind when the file has none.
                    if (stream.ID == "v")
                    {
                        if (fi.Video_Streams_Count() > 0)
                        {
                            maxTime = Math.Max(fi.Video_DurationMSec(0), maxTime);
                            minTime = Math.Min(fi.Video_DurationMSec(0), minTime);
                        }
                        else

                            if (fi.Audio_Streams_Count() > 0)
                        {
                            maxTime = Math.Max(fi.Audio_DurationMSec(0), maxTime);
                            minTime = Math.Min(fi.Audio_DurationMSec(0), minTime);
                        }
                    }
                    else
                        if (stream.ID == "a")
                    {
                        if (fi.Audio_Streams_Count() > 0)
                        {
                            maxTime = Math.Max(fi.Audio_DurationMSec(0), maxTime);
                            minTime = Math.Min(fi.Audio_DurationMSec(0), minTime);
                        }
                        else
                            if (fi.Video_Streams_Count() > 0)
                        {
                            maxTime = Math.Max(fi.Video_DurationMSec(0), maxTime);
                            minTime = Math.Min(fi.Video_DurationMSec(0), minTime);
                        }
                    }
                    else
                    {
                        if (fi.Video_Streams_Count() > 0)
                        {
                            maxTime = Math.Max(fi.Video_DurationMSec(0), maxTime);
                            minTime = Math.Min(fi.Video_DurationMSec(0), minTime);
                        }
                        else
                            if (fi.Audio_Streams_Count() > 0)
                        {
                            maxTime = Math.Max(fi.Audio_DurationMSec(0), maxTime);
                            minTime = Math.Min(fi.Audio_DurationMSec(0), minTime);
                        }
                    }
                }

                if (minTime == long.MaxValue)
                {
                    minTime = 0;
                }

                long duration;

                // With "-shortest" the output ends with the shortest input, so progress uses the
                // minimum length; otherwise it uses the longest.
                if (shortest)
                    duration = minTime;
                else
                    duration = maxTime;

                miCache.Clear();

                var args = new FFMPEGWrapperArgs
                {
                    args = cmd,
                    sourceDuration = duration
                };

                Start(args);                
            }
            catch (Exception ex)
            {
                Logger?.ErrorException(ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Join files (stream copy technique, super fast. Requires files with same params (codecs, bitrate, etc)).
        /// </summary>
        /// <remarks>
        /// <para>This method can be used to join files with same general params (codecs, bitrate, etc).</para>
        /// </remarks>
        /// <param name="inputFiles">List of input files.</param>
        /// <param name="outputFile">The output file.</param>
        /// <example>
        /// <para>Join files without re-encode (copy streams only).</para>
        /// 
        /// <para>This example shows how to join files without re-encoding them.</para>
        /// 
        /// <para>1) Copy "VisioForge_FFMPEG_Core.dll" to your project output dir (Debug or Release).</para>
        ///
        /// <para>2) First, add this using directive on top of your .cs file</para>
        /// <code>
        /// using VisioForge.MediaFramework.Classes;
        /// </code>
        /// 
        /// <para>3) Then, execute this code in your project</para>
        /// <code>
        /// DSFFMPEGWrapper.JoinFilesNoReencode(new string[] { "YOURFILE_1.AVI", "YOURFILE_2.AVI" }, "joined.avi");
        /// </code>
        /// </example>
        public static bool JoinFilesNoReencode(string[] inputFiles, string outputFile)
        {
            try
            {
                if (File.Exists(outputFile))
                {
                    File.Delete(outputFile);
                }

                if (File.Exists(outputFile))
                {
                    Logger?.Error("Unable to delete output file: " + outputFile);
                    return false;
                }

                // saving list of files

                var r = new Random(100000);
                var filename = Path.GetTempPath() + "visioforge_ffmpeg_" + r.Next(1000000) + "_" + r.Next(2000000);
                if (File.Exists(filename))
                    File.Delete(filename);

                using (TextWriter tw = File.CreateText(filename))
                {
                    foreach (var file in inputFiles)
                    {
                        // Writes one line per file in the concat list format. Each single quote is
                        // written as '\'' so that paths with quotes still parse.
                        tw.WriteLine("file '" + Path.GetFullPath(file).Replace("'", "'\\''") + "'");
                    }
                }

                // get information about the length in milliseconds
                long duration = 0;
                // The joined length is the sum of the inputs' lengths, taken from the first video
                // stream, or from the first audio stream when there is no video.
                foreach (var file in inputFiles)
                {
                    var mfr = new VFMediaInfoReader(file);
                    mfr.ReadFileInfo(false);

                    if (mfr.Video_Streams_Count() > 0)
                    {
                        duration += mfr.Video_DurationMSec(0);
                    }
                    else
                        if (mfr.Audio_Streams_Count() > 0)
                    {
                        duration += mfr.Audio_DurationMSec(0);
                    }
                }

                // The concat demuxer needs the inputs to share codecs and parameters, because
                // streams are copied and not re-encoded.
                var cmd = "ffmpeg -f concat -safe 0 -i \"" + filename + "\" -c copy \"" + outputFile + "\"";

                var args = new FFMPEGWrapperArgs
                {
                    args = cmd,
                    sourceDuration = duration
                };

                Start(args);                
            }
            catch (Exception ex)
            {
                Logger?.ErrorException(ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts the file.
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="outputFile">The output file.</param>
        /// <returns>True if operation was started (check events to track progress); otherwise false (incorrect command line or file).</returns>
        public static bool ConvertFile(string inputFile, string outputFile)
        {
            string cmd;
            FFMPEGWrapperArgs args;
            
            cmd = "ffmpeg -i \"" + inputFile + "\" -acodec libvo_aacenc -b:a 128k -vcodec mpeg4 -b:v 1200k -flags +aic+mv4 -f mp4 \"" + outputFile + "\"";            
            
            args = new FFMPEGWrapperArgs();
            args.args = cmd;
            // With a zero source length the engine has no total to measure progress against.
            args.sourceDuration = 0;
            
            Start(args);

            return true;
        }

        /// <summary>
        /// Stops current operation.
        /// </summary>
        /// <returns>True if operation was sucessfully stopped.</returns>
        public static bool Stop()
        {
            // Returns false when no run has set a flag. Otherwise it only asks the engine to stop;
            // OnStop is raised later, once the worker thread finishes.
            lock (StopFlagLock)
            {
                if (StopFlag == IntPtr.Zero) return false;
                Marshal.Copy(new int[] { 1 }, 0, StopFlag, 1);
            }

            return true;
        }
    }
}
