using System;
using System.Windows.Forms;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Shared;
using NAudio.Wave;
using Serilog;
using VisioForge.Tools;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

#pragma warning disable CS1591

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Sets the echo parameters on the filter at position id in one stream's filter list, or in
        /// all four lists when streamIndex is -1. The values are passed through unchecked, and
        /// nothing is returned to say whether a filter was changed.
        /// </summary>
        public void Audio_Effects_DS_Echo(int streamIndex, int id, float feedback, float leftDelay, float rightDelay, int panDelay, float wetDryMix)
        {
            try
            {
                // -1 means every stream. Any index at or above KqyqiWAe9D returns without a log
                // entry. Other negative values pass this check but match no case, so they also do
                // nothing.
                if (streamIndex != -1 && streamIndex >= KqyqiWAe9D)
                {
                    return;
                }
                switch (streamIndex)
                {
                    // Each of the four holders is checked on its own. A null holder or a short
                    // Filters list skips only that holder, and the others are still updated.
                    case -1:
                        // id is checked only against the upper bound. A negative id reaches the
                        // indexer, and anything it throws ends in the catch below.
                        if (OxdqvSxWYK != null && id < OxdqvSxWYK.Filters.Count)
                        {
                            // GetType() is an exact match, so a subclass of DSEcho in slot id is
                            // skipped, as is a filter of any other type. Either case passes
                            // silently.
                            if (OxdqvSxWYK.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)OxdqvSxWYK.Filters[id]).Feedback = feedback;
                                ((DSEcho)OxdqvSxWYK.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)OxdqvSxWYK.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)OxdqvSxWYK.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)OxdqvSxWYK.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        if (tsaqOjyQbf != null && id < tsaqOjyQbf.Filters.Count)
                        {
                            if (tsaqOjyQbf.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)tsaqOjyQbf.Filters[id]).Feedback = feedback;
                                ((DSEcho)tsaqOjyQbf.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)tsaqOjyQbf.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)tsaqOjyQbf.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)tsaqOjyQbf.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        if (KNcqjApA2O != null && id < KNcqjApA2O.Filters.Count)
                        {
                            if (KNcqjApA2O.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)KNcqjApA2O.Filters[id]).Feedback = feedback;
                                ((DSEcho)KNcqjApA2O.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)KNcqjApA2O.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)KNcqjApA2O.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)KNcqjApA2O.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        if (kkxqPVpEkt != null && id < kkxqPVpEkt.Filters.Count)
                        {
                            if (kkxqPVpEkt.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)kkxqPVpEkt.Filters[id]).Feedback = feedback;
                                ((DSEcho)kkxqPVpEkt.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)kkxqPVpEkt.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)kkxqPVpEkt.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)kkxqPVpEkt.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        break;
                    case 0:
                        // With a single stream, a missing holder or an out-of-range id ends the
                        // call, as nothing else would run after this case.
                        if (OxdqvSxWYK == null)
                        {
                            return;
                        }
                        if (id >= OxdqvSxWYK.Filters.Count)
                        {
                            return;
                        }
                        if (OxdqvSxWYK.Filters[id].GetType() == typeof(DSEcho))
                        {
                            ((DSEcho)OxdqvSxWYK.Filters[id]).Feedback = feedback;
                            ((DSEcho)OxdqvSxWYK.Filters[id]).LeftDelay = leftDelay;
                            ((DSEcho)OxdqvSxWYK.Filters[id]).PanDelay = panDelay;
                            ((DSEcho)OxdqvSxWYK.Filters[id]).RightDelay = rightDelay;
                            ((DSEcho)OxdqvSxWYK.Filters[id]).WetDryMix = wetDryMix;
                        }
                        break;
                    case 1:
                        // This nested null check has the same effect as the early returns in cases
                        // 0 and 2, because only break follows it.
                        if (tsaqOjyQbf != null)
                        {
                            if (id >= tsaqOjyQbf.Filters.Count)
                            {
                                return;
                            }
                            if (tsaqOjyQbf.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)tsaqOjyQbf.Filters[id]).Feedback = feedback;
                                ((DSEcho)tsaqOjyQbf.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)tsaqOjyQbf.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)tsaqOjyQbf.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)tsaqOjyQbf.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        break;
                    case 2:
                        if (KNcqjApA2O == null)
                        {
                            return;
                        }
                        if (id >= KNcqjApA2O.Filters.Count)
                        {
                            return;
                        }
                        if (KNcqjApA2O.Filters[id].GetType() == typeof(DSEcho))
                        {
                            ((DSEcho)KNcqjApA2O.Filters[id]).Feedback = feedback;
                            ((DSEcho)KNcqjApA2O.Filters[id]).LeftDelay = leftDelay;
                            ((DSEcho)KNcqjApA2O.Filters[id]).PanDelay = panDelay;
                            ((DSEcho)KNcqjApA2O.Filters[id]).RightDelay = rightDelay;
                            ((DSEcho)KNcqjApA2O.Filters[id]).WetDryMix = wetDryMix;
                        }
                        break;
                    case 3:
                        if (kkxqPVpEkt != null)
                        {
                            if (id >= kkxqPVpEkt.Filters.Count)
                            {
                                return;
                            }
                            if (kkxqPVpEkt.Filters[id].GetType() == typeof(DSEcho))
                            {
                                ((DSEcho)kkxqPVpEkt.Filters[id]).Feedback = feedback;
                                ((DSEcho)kkxqPVpEkt.Filters[id]).LeftDelay = leftDelay;
                                ((DSEcho)kkxqPVpEkt.Filters[id]).PanDelay = panDelay;
                                ((DSEcho)kkxqPVpEkt.Filters[id]).RightDelay = rightDelay;
                                ((DSEcho)kkxqPVpEkt.Filters[id]).WetDryMix = wetDryMix;
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged, never rethrown. If Logger is null, the error is dropped
                // silently. The properties are set one by one, so a setter that throws leaves the
                // earlier ones already changed.
                Logger?.Error(exception.Message, exception);
            }
        }
    }
}
