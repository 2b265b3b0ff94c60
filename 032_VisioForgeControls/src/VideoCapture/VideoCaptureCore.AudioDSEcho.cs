/*
 * Updates the settings of an echo effect on the audio effect processors of a capture session. The
 * public method checks the stream index and picks one processor, or all four when the index is -1.
 * It hands each chosen processor to a static helper, which finds the filter at the given id and,
 * only when that filter is exactly a DSEcho, overwrites its five settings. Exceptions are logged
 * and not rethrown.
 */
using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using Serilog;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay, int panDelay, float wetDryMix)
        {
            try
            {
                // -1 passes as "all streams"; any other index outside zero to below audioEffectsStreamsCount
                // returns silently.
                if ((streamIndex >= audioEffectsStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // The stream index is zero-based against the field names, so index 2 selects
                // audioEffectsProcessor3.
                switch (streamIndex)
                {
                    // Here all four processors are tried, whatever audioEffectsStreamsCount is;
                    // any that are null are skipped by the helper.
                    case -1:
                        DSEchoUpdate(audioEffectsProcessor, id, feedback, leftDelay, rightDelay, panDelay, wetDryMix);
                        DSEchoUpdate(audioEffectsProcessor2, id, feedback, leftDelay, rightDelay, panDelay, wetDryMix);
                        DSEchoUpdate(audioEffectsProcessor3, id, feedback, leftDelay, rightDelay, panDelay, wetDryMix);
                        DSEchoUpdate(audioEffectsProcessor4, id, feedback, leftDelay, rightDelay, panDelay, wetDryMix);
                        break;
                    case 0:
                        DSEchoUpdate(audioEffectsProcessor, id, feedback, leftDelay, rightDelay, panDelay, wetDryMix);
                        break;
                    case 1:
                        DSEchoUpdate(audioEffectsProcessor2, id, feedback, leftDelay, rightDelay, panDelay, wetDryMix);
                        break;
                    case 2:
                        DSEchoUpdate(audioEffectsProcessor3, id, feedback, leftDelay, rightDelay, panDelay, wetDryMix);
                        break;
                    case 3:
                        DSEchoUpdate(audioEffectsProcessor4, id, feedback, leftDelay, rightDelay, panDelay, wetDryMix);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so callers get no sign of failure, and nothing is
                // recorded when logger is null.
                logger?.Error(ex.Message, ex);
            }
        }

        private static void DSEchoUpdate(AudioProcessor processor, int id, float feedback, float leftDelay, float rightDelay, int panDelay, float wetDryMix)
        {
            if (processor == null || id >= processor.Filters.Count)
            {
                return;
            }

            object filter = processor.Filters[id];
            // The exact type match means a type derived from DSEcho is left unchanged.
            if (filter.GetType() != typeof(DSEcho))
            {
                return;
            }

            var echo = (DSEcho)filter;
            echo.Feedback = feedback;
            echo.LeftDelay = leftDelay;
            echo.PanDelay = panDelay;
            echo.RightDelay = rightDelay;
            echo.WetDryMix = wetDryMix;
        }
    }
}
