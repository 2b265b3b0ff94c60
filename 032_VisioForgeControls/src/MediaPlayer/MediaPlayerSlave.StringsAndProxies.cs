// Helpers and call proxies of MediaPlayerSlave that its pieces use and no piece declared, written from their uses.
using NLog;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave
    {
        /// <summary>The class logger (MediaPlayerSlave.FieldsAudioEffectsAdd.cs), under the name the obfuscated pieces use.</summary>
        private static Logger ClassLogger => logger;

        // Proxies that hand back one of the code's hidden strings (BuildGraph, MemorySourceFilters, DVDSourceAudioChain): each gives a reference to its
        // entry, never text.
        private static string Q1rKO4nZZdlBE5YFPDg() => "#" + nameof(Q1rKO4nZZdlBE5YFPDg);

        private static string wRKk8wyqJjV6dajMEBC() => "#" + nameof(wRKk8wyqJjV6dajMEBC);

        private static string oHnTMJyy7Ku0p3SDKtQ() => "#" + nameof(oHnTMJyy7Ku0p3SDKtQ);

        private static string Qw3UFFy2A2MbHnYNLm1() => "#" + nameof(Qw3UFFy2A2MbHnYNLm1);

        private static string uMPX0SnN8gITAX5tGdh() => "#" + nameof(uMPX0SnN8gITAX5tGdh);

        private static string FVj3ucnxQPhtDLcrgEv() => "#" + nameof(FVj3ucnxQPhtDLcrgEv);

        private static string SbOE7pnYBCjV8KeEqqq() => "#" + nameof(SbOE7pnYBCjV8KeEqqq);

        private static string gRB2Upn1nRL8Erbnp3O() => "#" + nameof(gRB2Upn1nRL8Erbnp3O);

        private static string ufAgUgn5HewQWrUqswb() => "#" + nameof(ufAgUgn5HewQWrUqswb);

        /// <summary>The graph builder's log messages, from their names.</summary>
        private static class Strings
        {
            public static string LogGraphFilterGetDevice => "Unable to get the device filter";

            public static string LogGraphPinNotFound => "Unable to find the pin";

            public static string LogGraphRenderAutoFailed => "Unable to render the stream automatically";

            public static string NotSuppVMR9 => "VMR-9 is not supported";
        }

        private static class StringResources
        {
            public static string AudioOnly_Failed => "Unable to build the audio-only graph";

            public static string DVDNavigator_CreateFailed => "Unable to create the DVD navigator";
        }

        /// <summary>The player's messages MediaPlayerSlave.VolumeDVDNavigation reads, from their names.</summary>
        private static class Resources
        {
            public static string MediaPlayerCore_Audio_Stream_Set_Fail => "Unable to set the audio stream";

            public static string MediaPlayerCore_DVD_Audio_Stream_Not_Available => "The DVD audio stream is not available";

            public static string MediaPlayerCore_DVD_Renderer_Update_Fail => "Unable to update the DVD renderer";

            public static string MediaPlayerCore_DVD_Subpicture_Stream_Not_Available => "The DVD subpicture stream is not available";

            public static string MediaPlayerCore_Frame_Step_Forward_Not_Available => "Frame step forward is not available";

            public static string MediaPlayerCore_SetVolume => "Unable to set the volume";
        }

        /// <summary>The code's hidden strings: each gives a reference to its entry ("#" and its name), never text.</summary>
        private static class Languages
        {
            public static class Localization
            {
                public static string P4tJy0EDpc => "#" + nameof(P4tJy0EDpc);

                public static string RPfrQ6Gf4J9gd4H973T() => "#" + nameof(RPfrQ6Gf4J9gd4H973T);

                public static string k21geDRI4SCCT6Faq6T() => "#" + nameof(k21geDRI4SCCT6Faq6T);
            }
        }

        /// <summary>
        /// The code's hidden embedded items (GraphScreenHelpers's GetEmbeddedItemNN): each gives a reference to its entry, never
        /// its content.
        /// </summary>
        private sealed class EmbeddedData
        {
            public static readonly EmbeddedData Instance = new EmbeddedData();

            private static object Entry(string name) => "#" + name;

            public object GetItem01() => Entry(nameof(GetItem01));

            public object GetItem02() => Entry(nameof(GetItem02));

            public object GetItem03() => Entry(nameof(GetItem03));

            public object GetItem04() => Entry(nameof(GetItem04));

            public object GetItem05() => Entry(nameof(GetItem05));

            public object GetItem06() => Entry(nameof(GetItem06));

            public object GetItem07() => Entry(nameof(GetItem07));

            public object GetItem08() => Entry(nameof(GetItem08));

            public object GetItem09() => Entry(nameof(GetItem09));

            public object GetItem10() => Entry(nameof(GetItem10));

            public object GetItem11() => Entry(nameof(GetItem11));

            public object GetItem12() => Entry(nameof(GetItem12));

            public object GetItem13() => Entry(nameof(GetItem13));

            public object GetItem14() => Entry(nameof(GetItem14));
        }

        /// <summary>
        /// The obfuscator's constant predicate of this class: CheckSDK(n) gives the same answer for an entry n on every
        /// run, licensed or not; the code branches on it only to hide its flow. Written from the uses: the entry the code
        /// tests negated (116) answers true, the others false, so every guarded body runs.
        /// </summary>
        private static class Sentinel
        {
            private static readonly int[] TrueEntries = { 116 };

            public static bool CheckSDK(int entry) => System.Array.IndexOf(TrueEntries, entry) >= 0;
        }
    }
}
