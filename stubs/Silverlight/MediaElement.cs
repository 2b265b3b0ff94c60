// Stands in for Silverlight's MediaElement (a media renderer). It renders nothing; it opens WAV
// sources only, reading the stream count and natural duration from the file's RIFF header.
using System.IO;
using System.Text;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public struct Duration
    {
        public Duration(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; }
    }
}

namespace System.Windows.Media
{
    public enum MediaElementState
    {
        Closed,
        Opening,
        Playing,
        Paused,
        Stopped
    }
}

namespace System.Windows.Controls
{
    public class MediaElement : FrameworkElement
    {
        readonly Dispatcher dispatcher = Dispatcher.Current;

        public MediaElementState CurrentState { get; private set; }

        public Duration NaturalDuration { get; private set; }

        public int AudioStreamCount { get; private set; }

        public event RoutedEventHandler CurrentStateChanged;

        public event RoutedEventHandler MediaOpened;

        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

        // Opening finishes on the dispatcher, as it would after the source is read; no change is
        // reported for the Opening state itself.
        public void SetSource(Stream stream)
        {
            CurrentState = MediaElementState.Opening;
            AudioStreamCount = 0;
            NaturalDuration = new Duration(TimeSpan.Zero);
            dispatcher.BeginInvoke(() => Open(stream));
        }

        public void Pause()
        {
            ChangeState(MediaElementState.Paused);
        }

        public void Stop()
        {
            ChangeState(MediaElementState.Stopped);
        }

        void Open(Stream stream)
        {
            TimeSpan duration;
            try
            {
                duration = ReadWaveDuration(stream);
            }
            catch (Exception ex)
            {
                CurrentState = MediaElementState.Closed;
                MediaFailed?.Invoke(this, new ExceptionRoutedEventArgs(ex));
                return;
            }
            AudioStreamCount = 1;
            NaturalDuration = new Duration(duration);
            MediaOpened?.Invoke(this, new RoutedEventArgs());
            // Plays on open (AutoPlay); a Pause or Stop in MediaOpened overrides that.
            if (CurrentState == MediaElementState.Opening)
            {
                ChangeState(MediaElementState.Playing);
            }
        }

        void ChangeState(MediaElementState state)
        {
            if (CurrentState == state)
            {
                return;
            }
            CurrentState = state;
            dispatcher.BeginInvoke(() => CurrentStateChanged?.Invoke(this, new RoutedEventArgs()));
        }

        // RIFF/WAVE: the "fmt " chunk gives the byte rate, the "data" chunk the byte count.
        static TimeSpan ReadWaveDuration(Stream stream)
        {
            var reader = new BinaryReader(stream);
            if (ReadTag(reader) != "RIFF")
            {
                throw new InvalidDataException("Not a RIFF file.");
            }
            reader.ReadUInt32();
            if (ReadTag(reader) != "WAVE")
            {
                throw new InvalidDataException("Not a WAVE file.");
            }
            long byteRate = 0;
            while (true)
            {
                string id = ReadTag(reader);
                long size = reader.ReadUInt32();
                if (id == "fmt ")
                {
                    reader.ReadBytes(8);
                    byteRate = reader.ReadUInt32();
                    reader.ReadBytes((int)size - 12 + (int)(size & 1));
                }
                else if (id == "data")
                {
                    if (byteRate == 0)
                    {
                        throw new InvalidDataException("No format before the data chunk.");
                    }
                    return TimeSpan.FromTicks(size * TimeSpan.TicksPerSecond / byteRate);
                }
                else
                {
                    stream.Seek(size + (size & 1), SeekOrigin.Current);
                }
            }
        }

        static string ReadTag(BinaryReader reader)
        {
            var tag = reader.ReadBytes(4);
            if (tag.Length < 4)
            {
                throw new EndOfStreamException();
            }
            return Encoding.ASCII.GetString(tag);
        }
    }
}
