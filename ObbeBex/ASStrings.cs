/*
 * Returns a localized string by picking one of three embedded resource sets from the culture's
 * exact name, with the English set serving every unmatched culture; the one-argument overload uses
 * the current UI culture.
 */
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace ObbeBex
{
    internal static class ASStrings
    {
        private static readonly ResourceManager srmEn = new ResourceManager("ObbeBex.Strings_en", typeof(ASStrings).Assembly);
        private static readonly ResourceManager srmZh = new ResourceManager("ObbeBex.Strings_zh", typeof(ASStrings).Assembly);
        private static readonly ResourceManager srmEs = new ResourceManager("ObbeBex.Strings_es", typeof(ASStrings).Assembly);

        public static string GetString(string name)
        {
            return GetString(name, CultureInfo.CurrentUICulture);
        }

        public static string GetString(string name, CultureInfo culture)
        {
            // Matching is exact, so a culture such as "es-MX" or a neutral "zh" falls through to
            // the English set below.
            switch (culture.Name)
            {
                case "en-US":
                    return srmEn.GetString(name, culture);
                case "es-ES":
                    return srmEs.GetString(name, culture);
                case "zh-CN":
                    return srmZh.GetString(name, culture);
            }
            return srmEn.GetString(name, culture);
        }
    }
}
