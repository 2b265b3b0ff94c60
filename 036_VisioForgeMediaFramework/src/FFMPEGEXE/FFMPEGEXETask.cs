using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Serilog;

namespace VisioForge.MediaFramework.FFMPEGEXE;

/// <summary>
/// The ffmpeg exe task.
/// </summary>
public class FFMPEGEXETask
{
    #region Fields

    private Stream input;

    private Stream output;

    private string runnerPath;

    private string ffMpegArgs;

    private Process process;

    private Thread readErrorThread;

    private Thread writeInputThread;

    /// <summary>
    /// Occurs when output data received.
    /// </summary>
    public EventHandler OutputDataReceived;

    private string lastErrorData;

    /// <summary>
    /// Occurs when log data received. 
    /// </summary>
    public event EventHandler<FFMpegLogEventArgs> LogReceived;

    private readonly ILogger logger;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="FFMPEGEXETask"/> class.
    /// </summary>
    /// <param name="ffMpegToolPath">
    /// The ff mpeg tool path.
    /// </param>
    /// <param name="ffMpegArgs">
    /// The ff mpeg args.
    /// </param>
    /// <param name="inputStream">
    /// The input stream.
    /// </param>
    /// <param name="outputStream">
    /// The output stream.
    /// </param>
    /// <param name="logger">
    /// ILogger instance
    /// </param>
    internal FFMPEGEXETask(string ffMpegToolPath, string ffMpegArgs, Stream inputStream, Stream outputStream, ILogger logger)
    {
        this.input = inputStream;
        this.output = outputStream;
        this.runnerPath = ffMpegToolPath;
        this.ffMpegArgs = ffMpegArgs;
        this.logger = logger;
    }

    #endregion

    #region Start / Write (input) : 

    /// <summary>
    /// Starts process with ffmpeg, copies data from input stream to process's stdin and from process's stdout to output stream.
    /// 
    /// When stdin = true the "-stdin" argument is passed to the process.
    /// </summary>
    public void Start(bool stdin)
    {
        try
        {
            ProcessStartInfo pi;

            if (!stdin)
                pi = new ProcessStartInfo(this.runnerPath, this.ffMpegArgs);
            else
                pi = new ProcessStartInfo(this.runnerPath, "-stdin " + this.ffMpegArgs);

            pi.UseShellExecute = false;
            pi.WindowStyle = ProcessWindowStyle.Hidden;
            // The tool runs from its own folder, so relative paths in the arguments resolve
            // against the tool's directory rather than the caller's.
            pi.WorkingDirectory = Path.GetDirectoryName(this.runnerPath);
            pi.RedirectStandardOutput = true;
            pi.RedirectStandardError = true;
            pi.CreateNoWindow = true;
            // Stdout is read as raw bytes from BaseStream, so this encoding only matters if
            // StandardOutput is ever read as text.
            pi.StandardOutputEncoding = System.Text.Encoding.Default;
            // Stdin is always redirected, even without an input stream, because Write,
            // WriteString, Stop and VFStop all write to or close it.
            pi.RedirectStandardInput = true;

            process = Process.Start(pi);
            if (process == null)
            {
                logger?.Error("Unable to start VFFFMPEG.exe process.");
                return;
            }

            // Reset before reading stderr begins, so Wait reports only lines from this run.
            lastErrorData = null;
            process.ErrorDataReceived += new DataReceivedEventHandler(Lw);
            process.BeginErrorReadLine();

            if (input != null)
            {
                writeInputThread = new Thread(new ThreadStart(CopyToStdIn));
                writeInputThread.Start();
            }
            else
            {
                writeInputThread = null;
            }

            // Despite its name, this field holds the thread that copies stdout to the output
            // stream; Wait and Abort stop it through this field.
            readErrorThread = null;
            if (output != null)
            {
                readErrorThread = new Thread(new ThreadStart(CopyFromStdOut));
                readErrorThread.Start();
            }
        }
        catch (Exception e)
        {
            logger?.Error("Unable to start VFFFMPEG.exe process. " + e.Message);
        }
    }

    /// <summary>
    /// Write the specified data and offset.
    /// </summary>
    /// <param name="buf">
    /// The buf.
    /// </param>
    /// <param name="offset">
    /// The offset.
    /// </param>
    /// <param name="count">
    /// The count.
    /// </param>
    public void Write(byte[] buf, int offset, int count)
    {
        int b = 0;
        // Example: count 2500 is written as 1024, 1024, then 452, with a flush after each chunk.
        if (count < 1024)
        {
            process.StandardInput.BaseStream.Write(buf, offset, count);
            process.StandardInput.BaseStream.Flush();
            return;
        }

        // write in small chunks (1k)
        while (count - b > 1024)
        {
            process.StandardInput.BaseStream.Write(buf, offset + b, 1024);
            process.StandardInput.BaseStream.Flush();
            b += 1024;
        }

        // Only reached if count is 1024 exactly: the loop skips because 1024 - 0 is not above
        // 1024, so b stays 0 and this check is false.
        if (b >= count)
        {
            return;
        }

        process.StandardInput.BaseStream.Write(buf, offset + b, count - b);
        process.StandardInput.BaseStream.Flush();
    }

    /// <summary>
    /// Write the specified data and offset.
    /// </summary>
    /// <param name="ch">
    /// The ch.
    /// </param>
    public void WriteString(string ch)
    {
        var bt = System.Text.Encoding.ASCII.GetBytes(ch);
        if (this.process != null)
        {
            process.StandardInput.BaseStream.Write(bt, 0, bt.Length);
        }

        // The flush is skipped when no process has been started.
        process?.StandardInput.BaseStream.Flush();
    }

    /// <summary>
    /// Stop copying data
    /// </summary>
    public void Stop()
    {
        if (this.writeInputThread != null)
            this.writeInputThread.Abort();
        // Closing stdin signals end of input to the tool, so Wait can see it exit on its own.
        process.StandardInput.BaseStream.Close();
        Wait();
    }
    #endregion

    #region internal methods

    /// <summary>
    /// The copy to std in.
    /// </summary>
    private void CopyToStdIn()
    {
        byte[] array = new byte[8192];

        // The loop ends when Read returns 0, which is the input stream's end; stdin is then closed
        // so the tool can finish.
        for (int i = input.Read(array, 0, array.Length); i > 0; i = input.Read(array, 0, array.Length))
        {
            process.StandardInput.BaseStream.Write(array, 0, i);
            process.StandardInput.BaseStream.Flush();
        }

        process.StandardInput.Close();
    }

    /// <summary>
    /// The copy from std out.
    /// </summary>
    protected void CopyFromStdOut()
    {
        byte[] array = new byte[32768];

        // The loop ends once the process has exited and the pipe is drained, so output still in
        // the pipe at exit is copied too.
        while (true)
        {
            int num = process.StandardOutput.BaseStream.Read(array, 0, array.Length);
            if (num > 0)
            {
                output.Write(array, 0, num);
                output.Flush();
                if (OutputDataReceived != null)
                {
                    OutputDataReceived(this, EventArgs.Empty);
                }
                continue;
            }

            if (process.HasExited)
            {
                break;
            }

            // A zero-length read backs off for 30 ms instead of spinning.
            Thread.Sleep(30);
        }
    }

    /// <summary>
    /// Wait to complete task
    /// </summary>
    public void Wait()
    {
        // Waits at most 3 s for a normal exit, 1 s more, and 1 s more for the stdout copy thread to
        // pass on the last output, before stopping that thread.
        process.WaitForExit(3000);

        if (!process.HasExited)
        {
            process.WaitForExit(1000);
        }

        if (readErrorThread != null && !readErrorThread.Join(1000))
        {
            readErrorThread.Abort();
        }

        // Force-kills only after about 4 s without an exit, then allows up to 11 s more for the
        // kill to finish.
        if (!process.HasExited)
        {
            this.logger?.Error("Warning! FFMPEG forced exit!");
            process.Kill();
            process.WaitForExit(1000);
        }

        if (!process.HasExited)
        {
            process.WaitForExit(10000);
        }

        // ExitCode is read here, so the process must have exited by this point; lastErrorData
        // holds the last stderr line, which usually explains the error.
        if (process.ExitCode != 0)
        {
            this.logger?.Error("Error code: " + process.ExitCode + ". " + lastErrorData);
        }

        process.Close();
    }
    #endregion

    #region Abort methods:

    /// <summary>
    /// Abort any reading (or writing) thread and kill the process
    /// </summary>
    public void Abort()
    {
        if (this.writeInputThread != null)
            this.writeInputThread.Abort();
        if (this.readErrorThread != null)
            this.readErrorThread.Abort();
        process.Kill();
    }

    /// <summary>
    /// v.14 - close VFFFMPEG.exe binary 
    /// </summary>
    public void VFClose()
    {
        // Sends "q" so the tool can shut down gracefully before its stdin is closed.
        WriteString("q");
        Stop();
        process.Close();
    }

    /// <summary>
    /// Stop encoding.
    /// </summary>
    public void VFStop()
    {
        this.VFStop(false);
    }

    /// <summary>
    /// Stop encoding (v.12.3).
    /// </summary>
    /// <param name="forceFFMpegQuit">
    /// Force ffmpeg quit.
    /// </param>
    public void VFStop(bool forceFFMpegQuit)
    {
        if (this.writeInputThread != null)
        {
            // first is to abort input stream copy 
            this.writeInputThread.Abort();
        }

        // then close process.StandardInput
        process.StandardInput.BaseStream.Close();

        // When false, the tool is left to finish on its own after stdin is closed, and Wait kills
        // it if it is still running.
        if (forceFFMpegQuit)
        {
            // send ctrl+c, or terminate when it fails
            if (!SendConsoleCtrlC(this.process, Path.GetDirectoryName(this.runnerPath)))
            {
                Abort();
            }
        }
        Wait();
    }

    internal static bool SendConsoleCtrlC(Process p, string ffmpegToolPath)
    {
        uint processId = (uint)p.Id;

        // The helper is looked up with Path.Combine on the given folder, which VFStop derives
        // from the tool file path. A non-zero exit code counts as failure, and VFStop
        // then falls back to Abort.
        ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(ffmpegToolPath, "NReco.VideoConverter.SendCtrlC.exe"), processId.ToString());
        startInfo.WorkingDirectory = ffmpegToolPath;
        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
        startInfo.CreateNoWindow = true;
        startInfo.UseShellExecute = false;
        var sendCtrlProc = Process.Start(startInfo);
        sendCtrlProc.WaitForExit();
        return sendCtrlProc.ExitCode == 0;
    }

    #endregion

    #region Pause/Resume

    /// <summary>
    /// Pause processing (not supported, does nothing).
    /// </summary>
    public void VFPause()
    {
    }

    /// <summary>
    /// Resume processing (not supported, does nothing).
    /// </summary>
    public void VFResume()
    {
    }
    #endregion

    /// <summary>
    /// Handles a line of the process's error output.
    /// </summary>
    private void Lw(object o, DataReceivedEventArgs args)
    {
        if (null != args.Data)
        {
            // Only the most recent non-null line is kept; null marks the end of the stream and is
            // ignored.
            lastErrorData = args.Data;

            if (LogReceived != null)
            {
                LogReceived(this, new FFMpegLogEventArgs(args.Data));
            }
        }
    }
}
