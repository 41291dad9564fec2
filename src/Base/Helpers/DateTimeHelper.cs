namespace LANLAVAN.BRAMENO.Helpers
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Writes dates as text.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Writes the date of a time so that the texts sort like the dates (e.g. as folder names).
        /// </summary>
        /// <param name="dateTime">The time.</param>
        /// <returns>The date as <c>yyyy-MM-dd</c>.</returns>
        public static string ConvertToSortableDateString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
