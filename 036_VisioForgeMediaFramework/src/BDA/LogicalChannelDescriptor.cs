/*
 * Descriptor subtype adding a short-to-short dictionary, which stays null until something assigns
 * it.
 */
using System.Collections.Generic;

namespace VisioForge.MediaFramework.BDA
{
    public class LogicalChannelDescriptor : Descriptor
    {
        public Dictionary<short, short> channelNumbers;
    }
}
