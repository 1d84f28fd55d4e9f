/*
 * Holds the valid channel count and the per-channel settings, whose list starts empty and is never
 * replaced.
 */
using System.Collections.Generic;

namespace PellaRa.LineGene.Models
{
    public class ChannelSetting
    {
        public byte ValidChannelCount { get; set; }

        public List<ChannelItemSetting> Channels { get; } = new List<ChannelItemSetting>();
    }
}
