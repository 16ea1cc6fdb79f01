/*
 * Looks up a localized string by key. It prefers the culture set as the default for new threads
 * when one is named, and falls back to the key itself when nothing is found.
 */
using System;
using System.Globalization;
using System.Reflection;
using NorvoLix.Properties;

namespace NorvoLix
{
    public static class LocalizedStrings
    {
        public static string Get(string key)
        {
            // Lookup under the current UI culture, kept when the second lookup is skipped or
            // throws.
            string text = Resources.ResourceManager.GetString(key);
            try
            {
                if (!string.IsNullOrEmpty(CultureInfo.CurrentCulture.Name) &&
                    CultureInfo.DefaultThreadCurrentCulture != null &&
                    !string.IsNullOrEmpty(CultureInfo.DefaultThreadCurrentCulture.Name))
                {
                var rm = new System.Resources.ResourceManager("NorvoLix.Properties.Resources",
                    Assembly.GetExecutingAssembly());
                    if (rm != null)
                        text = rm.GetString(key, CultureInfo.DefaultThreadCurrentCulture);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            if (string.IsNullOrEmpty(text))
                text = key;
            return text;
        }
    }
}
