// Stands in for System.Speech.AudioFormat: the audio format an engine's input stream is read in.
namespace System.Speech.AudioFormat
{
    public enum EncodingFormat
    {
        Pcm = 1,
    }

    public class SpeechAudioFormatInfo
    {
        public SpeechAudioFormatInfo(EncodingFormat encodingFormat, int samplesPerSecond, int bitsPerSample, int channelCount, int averageBytesPerSecond, int blockAlign, byte[] formatSpecificData)
        {
        }
    }
}
