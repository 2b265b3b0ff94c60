// Stands in for System.Speech.Recognition: no speech recognizer is installed here, so InstalledRecognizers is empty
// and an engine asked for by id cannot be made; the grammar classes take their choices and recognise nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Speech.AudioFormat;

namespace System.Speech.Recognition
{
    public enum RecognizeMode
    {
        Multiple,
    }

    public sealed class RecognizerInfo
    {
        private RecognizerInfo()
        {
        }

        public string Id { get; }

        public CultureInfo Culture { get; }

        public IDictionary<string, string> AdditionalInfo { get; } = new Dictionary<string, string>();
    }

    public class Choices
    {
        public void Add(params string[] phrases)
        {
        }
    }

    public class GrammarBuilder
    {
        public CultureInfo Culture { get; set; }

        public void Append(Choices alternateChoices)
        {
        }
    }

    public class Grammar
    {
        public Grammar(GrammarBuilder builder)
        {
        }
    }

    public class SpeechRecognizedEventArgs : EventArgs
    {
        private SpeechRecognizedEventArgs()
        {
        }
    }

    public class SpeechHypothesizedEventArgs : EventArgs
    {
        private SpeechHypothesizedEventArgs()
        {
        }
    }

    public class SpeechRecognitionRejectedEventArgs : EventArgs
    {
        private SpeechRecognitionRejectedEventArgs()
        {
        }
    }

    public class SpeechRecognitionEngine : IDisposable
    {
        /// <summary>Makes the engine of an installed recognizer; none is installed here.</summary>
        public SpeechRecognitionEngine(string recognizerId)
        {
            throw new ArgumentException("No recognizer of the required id is installed.", nameof(recognizerId));
        }

        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;

        public event EventHandler<SpeechHypothesizedEventArgs> SpeechHypothesized;

        public event EventHandler<SpeechRecognitionRejectedEventArgs> SpeechRecognitionRejected;

        public static ReadOnlyCollection<RecognizerInfo> InstalledRecognizers() => new ReadOnlyCollection<RecognizerInfo>(new RecognizerInfo[0]);

        public void LoadGrammar(Grammar grammar)
        {
        }

        public void SetInputToAudioStream(Stream audioSource, SpeechAudioFormatInfo audioFormat)
        {
        }

        public void RecognizeAsync(RecognizeMode mode)
        {
        }

        public void Dispose()
        {
        }
    }
}
