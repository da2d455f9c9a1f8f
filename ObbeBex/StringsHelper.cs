/*
 * Public wrappers that pass lookups to ASStrings, using either the current UI culture or a culture
 * the caller supplies.
 */
using System.Globalization;

namespace ObbeBex
{
    public static class StringsHelper
    {
        public static string LoadString(string name)
        {
            return ASStrings.GetString(name);
        }

        public static string LoadLocalizedString(string name, CultureInfo culture)
        {
            return ASStrings.GetString(name, culture);
        }
    }
}
