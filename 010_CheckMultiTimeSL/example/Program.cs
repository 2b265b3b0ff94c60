// Example host: plays the out-of-browser launcher's part for CheckMultiTimeSL. It starts App with
// the "path" start parameter and prints the 1.txt that the app writes beside the media file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace CheckMultiTimeSL.Example
{
    static class Program
    {
        static int Main(string[] args)
        {
            string path;
            if (args.Length > 0)
            {
                path = Path.GetFullPath(args[0]);
            }
            else
            {
                // No file given: write a 2.5 s silent WAV (8 kHz, mono, 16 bit) to a new folder.
                var folder = Path.Combine(Path.GetTempPath(), "CheckMultiTimeSL-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                path = Path.Combine(folder, "demo.wav");
                WriteSilentWave(path, 8000, 20000);
                Console.WriteLine("WAV: " + path);
            }
            ApplicationHost.Run(() => new App(), new Dictionary<string, string> { { "path", path } }, InstallState.Installed);
            var result = Path.Combine(Path.GetDirectoryName(path), "1.txt");
            if (!File.Exists(result))
            {
                Console.Error.WriteLine("no 1.txt beside the file (on Mono set MONO_IOMAP=all: the app writes dir + \"\\1.txt\")");
                return 1;
            }
            Console.WriteLine("1.txt: " + File.ReadAllText(result));
            return 0;
        }

        static void WriteSilentWave(string path, int sampleRate, int samples)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                int dataSize = samples * 2;
                writer.Write(new[] { 'R', 'I', 'F', 'F' });
                writer.Write(36 + dataSize);
                writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(sampleRate);
                writer.Write(sampleRate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write(new[] { 'd', 'a', 't', 'a' });
                writer.Write(dataSize);
                writer.Write(new byte[dataSize]);
            }
        }
    }
}
