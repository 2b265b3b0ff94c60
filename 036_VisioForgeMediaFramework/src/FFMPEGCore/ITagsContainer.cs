/*
 * Carries a settable string-to-string tag dictionary that can be replaced as a whole.
 */
using System.Collections.Generic;

namespace VisioForge.MediaFramework.FFMPEGCore
{
    public interface ITagsContainer
    {
        Dictionary<string, string> Tags { get; set; }
    }
}
