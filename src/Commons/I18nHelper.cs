/*
 * Two-letter codes for Chinese, English and Japanese.
 */
namespace PellaRa.LineGene
{
    public static class I18nHelper
    {
        public const string ZH = "zh";
        public const string EN = "en";
        public const string JA = "ja";
    }
}
