/*
 * Holds, for each options object built on this base, a list of FFmpeg arguments that starts empty
 * at construction.
 */
using System.Collections.Generic;

using VisioForge.MediaFramework.FFMPEGCore.Arguments;

namespace VisioForge.MediaFramework.FFMPEGCore
{
    public abstract class FFMpegOptionsBase
    {

        internal readonly List<IArgument> ArgumentList;

        protected FFMpegOptionsBase()
        {
            this.ArgumentList = new List<IArgument>();

        }

    }
}
