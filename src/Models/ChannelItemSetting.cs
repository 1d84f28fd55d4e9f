/*
 * One channel's number with its minimum and maximum wavelength.
 */
namespace PellaRa.LineGene.Models
{
    public class ChannelItemSetting
    {
        public byte Channel { get; set; }

        public int MinWaveLength { get; set; }

        public int MaxWaveLength { get; set; }
    }
}
