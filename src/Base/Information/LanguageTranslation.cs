namespace LANLAVAN.BRAMENO.Information
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Names of languages as they are shown to the user.
    /// </summary>
    public static class LanguageTranslation
    {
        /// <summary>
        /// Gets the name of a language in the user interface language.
        /// </summary>
        /// <param name="culture">The language.</param>
        /// <returns>The name.</returns>
        public static string GetLanguageDisplayName(CultureInfo culture)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            return culture.DisplayName;
        }
    }
}
