/*
 * Runs an external player executable as a hidden child process with all three standard streams
 * redirected, and moves data between caller-supplied streams and that process. Start launches it,
 * keeps each stderr line as the latest message and raises it as LogReceived, then starts one
 * thread feeding the reader into stdin and another copying stdout into the writer. Callers may
 * also push bytes themselves through Write and WriteString. Stop and VFStop close stdin and call
 * Wait, which escalates to Kill, logs a non-zero exit code with the last stderr line and clears
 * the process. Write, Abort and VFStop use the process directly, so Start must have succeeded
 * before they are called.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Serilog;

namespace VisioForge.MediaFramework.VLCEXE
{
    public class VLCEXETask
    {
        /// <summary>
        /// Source that the input thread copies into the process's stdin; when null, no input thread
        /// is started.
        /// </summary>
        private Stream reader;
        /// <summary>
        /// Destination for the process's stdout; when null, no output thread is started.
        /// </summary>
        private Stream writer;
        private string processPath;
        private string arguments;
        private Process process;
        private Thread threadIn;
        private Thread threadOut;

        /// <summary>
        /// Raised on the output thread after each stdout chunk has been written and flushed to the
        /// writer.
        /// </summary>
        public EventHandler OutputDataReceived;
        public event EventHandler<VLCLogEventArgs> LogReceived;

        /// <summary>
        /// Latest non-null stderr line, set by the stderr callback and appended to the error logged
        /// in Wait for a non-zero exit code.
        /// </summary>
        private string lastMessage;

        private ILogger Logger = null;

        internal VLCEXETask(string processPath, string arguments, Stream reader, Stream writer, ILogger logger)
        {
            this.processPath = processPath;
            this.arguments = arguments;
            this.reader = reader;
            this.writer = writer;
            this.Logger = logger;
        }

        /// <summary>
        /// The player executable this task runs.
        /// </summary>
        public string ProcessPath => processPath;

        /// <summary>
        /// Returns true once the process is running and its pumps are started, and false if
        /// Process.Start returns null or throws. With stdin set, "-stdin " is prepended, so
        /// arguments "a.mp4" become "-stdin a.mp4".
        /// </summary>
        public bool Start(bool stdin)
        {
            try
            {
                ProcessStartInfo info;
                if (stdin)
                {
                    info = new ProcessStartInfo(processPath, $"-stdin {arguments}");
                }
                else
                {
                    info = new ProcessStartInfo(processPath, arguments);
                }

                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                info.RedirectStandardInput = true;
                info.CreateNoWindow = true;
                info.StandardOutputEncoding = System.Text.Encoding.Default;
                // Redirection of the standard streams requires UseShellExecute to be false.
                info.UseShellExecute = false;
                info.WorkingDirectory = Path.GetDirectoryName(processPath);

                process = Process.Start(info);
                if (process == null)
                {
                    Logger?.Error("Unable to start VFFFMPEG.exe process.");
                    return false;
                }

                // Cleared so that an exit error reports only a line from this run.
                lastMessage = null;

                // Attached before BeginErrorReadLine so no line is missed; a null Data marks the
                // end of the stderr stream.
                process.ErrorDataReceived += (o, args) =>
                {
                    if (args.Data == null)
                    {
                        return;
                    }

                    lastMessage = args.Data;

                    if (LogReceived != null)
                    {
                        LogReceived(this, new VLCLogEventArgs(args.Data));
                    }
                };
                process.BeginErrorReadLine();

                if (reader != null)
                {
                    threadIn = new Thread(CopyToStdIn);
                    threadIn.Start();
                }
                else
                {
                    threadIn = null;
                }

                if (writer != null)
                {
                    threadOut = new Thread(CopyFromStdOut);
                    threadOut.Start();
                }
                else
                {
                    threadOut = null;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger?.Error("Unable to start VLC.exe process. " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Counts below 1024 go out in a single write. Larger counts are sent as flushed 1024-byte
        /// pieces followed by the remainder: 2500 becomes 1024, 1024, then 452. Exactly 1024 skips
        /// the first branch and goes out in one write through the else branch.
        /// </summary>
        public void Write(byte[] buf, int offset, int count)
        {
            const int chunkSize = 1024;
            var totalSize = count;

            if (count < chunkSize)
            {
                process.StandardInput.BaseStream.Write(buf, offset, count);
                process.StandardInput.BaseStream.Flush();
                return;
            }

            var position = 0;
            while (position < count)
            {
                if (totalSize - position > chunkSize)
                {
                    process.StandardInput.BaseStream.Write(buf, offset + position, chunkSize);
                    process.StandardInput.BaseStream.Flush();

                    position += chunkSize;
                }
                else
                {
                    process.StandardInput.BaseStream.Write(buf, offset + position, count - position);
                    process.StandardInput.BaseStream.Flush();

                    return;
                }
            }
        }

        public void WriteString(string ch)
        {
            // Encoding.ASCII replaces non-ASCII characters with '?'; when there is no process, the
            // write and flush are skipped.
            var c = System.Text.Encoding.ASCII.GetBytes(ch);
            process?.StandardInput.BaseStream.Write(c, 0, c.Length);
            process?.StandardInput.BaseStream.Flush();
        }

        /// <summary>
        /// The input thread is aborted before stdin is closed so it stops writing to the stream.
        /// Closing stdin signals end of input to the process before Wait escalates.
        /// </summary>
        public void Stop()
        {
            if (threadIn != null)
            {
                threadIn.Abort();
            }

            if (process != null && process.StandardInput != null)
            {
                process.StandardInput.BaseStream.Close();
            }

            Wait();
        }

        /// <summary>
        /// Runs on the input thread, copying the reader in 8 KB blocks. When a read returns 0 or
        /// less, stdin is closed so the process sees end of input.
        /// </summary>
        protected void CopyToStdIn()
        {
            if (process == null)
            {
                return;
            }

            byte[] buffer = new byte[8192];

            while (true)
            {
                // read bytes from managed stream
                int num = reader.Read(buffer, 0, buffer.Length);
                if (num <= 0)
                {
                    process.StandardInput.Close();
                    return;
                }
                process.StandardInput.BaseStream.Write(buffer, 0, num);
                process.StandardInput.BaseStream.Flush();
            }
        }

        /// <summary>
        /// Runs on the output thread, copying stdout in 32 KB blocks to the writer.
        /// </summary>
        protected void CopyFromStdOut()
        {
            if (process == null)
            {
                return;
            }

            byte[] buffer = new byte[32768];
            while (true)
            {
                int num = process.StandardOutput.BaseStream.Read(buffer, 0, buffer.Length);
                if (num > 0)
                {
                    writer.Write(buffer, 0, num);
                    writer.Flush();

                    if (OutputDataReceived != null)
                    {
                        OutputDataReceived(this, EventArgs.Empty);
                    }

                    continue;
                }

                // A zero-byte read ends the loop only once the process has exited; otherwise it
                // polls again after 30 ms.
                if (process.HasExited)
                {
                    break;
                }

                Thread.Sleep(30);
            }
        }

        /// <summary>
        /// Escalates in steps: about 3 s for a normal exit, 1 s more, then Kill with up to 11 s
        /// more, so a stuck process does not block forever. With no process (never started, failed
        /// to start or already closed) there is nothing to wait for.
        /// </summary>
        public void Wait()
        {
            if (process == null)
            {
                return;
            }

            process.WaitForExit(3000);

            if (!process.HasExited)
            {
                process.WaitForExit(1000);
            }

            // The output thread is stopped only after both waits and up to 1 s more for it to
            // pass on the last output.
            if (threadOut != null && !threadOut.Join(1000))
            {
                threadOut.Abort();
            }

            if (!process.HasExited)
            {
                Logger?.Error("Warning! FFMPEG forced exit!");

                process.Kill();

                process.WaitForExit(1000);
            }

            if (!process.HasExited)
            {
                process.WaitForExit(10000);
            }

            // A non-zero code is logged together with the last stderr line, e.g. "Error code: 1. "
            // followed by that line.
            if (process.ExitCode != 0)
            {
                Logger?.Error("Error code: " + process.ExitCode + ". " + lastMessage);
            }

            // Setting process to null makes later Wait calls return at once and turns WriteString
            // into a no-op.
            process.Close();
            process = null;
        }

        /// <summary>
        /// Aborts both pump threads and kills the process without waiting for it, closing it or
        /// clearing the field.
        /// </summary>
        public void Abort()
        {
            if (threadIn != null)
            {
                threadIn.Abort();
            }

            if (threadOut != null)
            {
                threadOut.Abort();
            }

            process.Kill();
        }

        /// <summary>
        /// Sends "q" on stdin, then Stop waits for the exit and clears the process, so the final
        /// Close only acts if the process is still set.
        /// </summary>
        public void VFClose()
        {
            WriteString("q");
            Stop();
            process?.Close();
        }

        public void VFStop()
        {
            VFStop(false);
        }

        /// <summary>
        /// Closes stdin as Stop does. With forceFFMpegQuit, a Ctrl+C is requested through the
        /// helper, and if the helper's exit code is non-zero, Abort kills the process. Wait then
        /// finishes either way.
        /// </summary>
        public void VFStop(bool forceFFMpegQuit)
        {
            if (threadIn != null)
            {
                threadIn.Abort();
            }

            process.StandardInput.BaseStream.Close();

            if (forceFFMpegQuit)
            {
                if (!SendConsoleCtrlC(process, Path.GetDirectoryName(processPath)))
                {
                    Abort();
                }
            }

            Wait();
        }

        //We will start a separate process responsible for sending CTRL+C event to main ffmpeg process
        internal static bool SendConsoleCtrlC(Process p, string ffmpegToolPath)
        {
            uint ctlPid = (uint)p.Id;
            ProcessStartInfo ctlStartInfo = new ProcessStartInfo(Path.Combine(ffmpegToolPath, "NReco.VideoConverter.SendCtrlC.exe"), ctlPid.ToString());
            ctlStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            ctlStartInfo.CreateNoWindow = true;

            ctlStartInfo.UseShellExecute = false;
            ctlStartInfo.WorkingDirectory = ffmpegToolPath;

            Process ctlProc = Process.Start(ctlStartInfo);
            ctlProc.WaitForExit();
            return ctlProc.ExitCode == 0;
        }

        public void VFPause()
        {
        }

        public void VFResume()
        {
        }

        /// <summary>
        /// Keeps the latest non-null stderr line and raises LogReceived with it, the same steps as
        /// the handler Start attaches.
        /// </summary>
        private void de(object o, DataReceivedEventArgs args)
        {
            if (args.Data == null)
            {
                return;
            }

            lastMessage = args.Data;

            if (LogReceived != null)
            {
                LogReceived(this, new VLCLogEventArgs(args.Data));
            }
        }
    }
}
