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
                if (processor == null || id >= processor.Filters.Count)
                {
                    return;
                }

                object filter = processor.Filters[id];
                // Exact type match, so a subclass of DSEcho is skipped as well as any other
                // filter.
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
                // -1 means every stream; any other index outside 0 to F283eIbxsf-1 is ignored
                // without error.
                if ((streamIndex < 0 || streamIndex >= this.F283eIbxsf) && streamIndex != -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    ApplyEcho(this.eMCzWLdXR);
                    ApplyEcho(this.s3I3YSHc5x);
                    ApplyEcho(this.SMt33byQ6s);
                    ApplyEcho(this.jBi3KkN7ef);
                    return;
                }

                // An index above 3 that passes the range check matches no case and changes
                // nothing.
                switch (streamIndex)
                {
                    case 0:
                        ApplyEcho(this.eMCzWLdXR);
                        break;
                    case 1:
                        ApplyEcho(this.s3I3YSHc5x);
                        break;
                    case 2:
                        ApplyEcho(this.SMt33byQ6s);
                        break;
                    case 3:
                        ApplyEcho(this.jBi3KkN7ef);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown; with no logger they are dropped.
                this.mVqdKCY8OM?.Error(ex.Message, ex);
            }
        }
    }
}
