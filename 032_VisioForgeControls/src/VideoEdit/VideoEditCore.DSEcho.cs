/*
 * Sets the parameters of a DirectSound echo filter held in the audio processor of one audio
 * stream, or in all four processors at once. A nested helper makes the filter change, and the
 * outer code picks which processors get it.
 */
using System;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay, int panDelay, float wetDryMix)
        {
            void ApplyEcho(AudioProcessor processor)
            {
                // A processor that is null, or has no filter at position id, is skipped without
                // error.
                if (processor == null || id >= processor.Filters.Count)
                {
                    return;
                }

                object filter = processor.Filters[id];
                // The type must match exactly, so a filter of a type derived from DSEcho is left
                // unchanged.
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

            try
            {
                // -1 means every stream; any other index outside 0 to audioGroupCount-1 is ignored
                // without error.
                if ((streamIndex < 0 || streamIndex >= this.audioGroupCount) && streamIndex != -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    // All four processors are tried whatever audioGroupCount is, and the helper
                    // skips any null ones.
                    ApplyEcho(this.audioProcessor0);
                    ApplyEcho(this.audioProcessor1);
                    ApplyEcho(this.audioProcessor2);
                    ApplyEcho(this.audioProcessor3);
                    return;
                }

                // If audioGroupCount is above 4, an index of 4 or more passes the check above but
                // matches no case, so nothing happens.
                switch (streamIndex)
                {
                    case 0:
                        ApplyEcho(this.audioProcessor0);
                        break;
                    case 1:
                        ApplyEcho(this.audioProcessor1);
                        break;
                    case 2:
                        ApplyEcho(this.audioProcessor2);
                        break;
                    case 3:
                        ApplyEcho(this.audioProcessor3);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, and it is dropped silently if there is
                // no logger.
                this.coreLogger?.Error(ex.Message, ex);
            }
        }
    }
}
