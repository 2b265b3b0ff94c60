using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>Clips made by ffmpeg for the tests, and waiting as a program's message loop would.</summary>
internal static class Media
{
    /// <summary>
    /// An AVI of the given length: 160x120 video at 25 frames a second, red above and blue below (MPEG-4), and a
    /// tone (PCM).
    /// </summary>
    public static string Make(string path, double seconds)
    {
        string length = seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
        FFmpeg("-f lavfi -i color=c=blue:size=160x120:rate=25:d=" + length + " -f lavfi -i sine=d=" + length
            + " -vf drawbox=x=0:y=0:w=160:h=60:color=red:t=fill -c:v mpeg4 -c:a pcm_s16le \"" + path + "\"");
        return path;
    }

    /// <summary>Runs ffmpeg (its errors only shown) and returns what it writes to its output.</summary>
    public static byte[] FFmpeg(string arguments)
    {
        var info = new ProcessStartInfo("ffmpeg", "-v error -y " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
        using (var ffmpeg = Process.Start(info))
        using (var output = new System.IO.MemoryStream())
        {
            ffmpeg.StandardOutput.BaseStream.CopyTo(output);
            ffmpeg.WaitForExit();
            Assert.Equal(0, ffmpeg.ExitCode);
            return output.ToArray();
        }
    }

    /// <summary>Runs the thread's message loop until the condition holds or the time (ms) is up; whether it holds.</summary>
    public static bool WaitFor(System.Func<bool> condition, int milliseconds)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }

        return condition();
    }
}
