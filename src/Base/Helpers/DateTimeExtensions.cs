namespace LANLAVAN.BRAMENO.Helpers
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Extensions of <see cref="DateTime"/>.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Writes a date for a <c>#...#</c> literal of a DataTable filter, to the tick, so that a
        /// row compares equal to the time it was stored with.
        /// </summary>
        /// <param name="dateTime">The date.</param>
        /// <returns>The date as <c>yyyy-MM-ddTHH:mm:ss.fffffff</c>.</returns>
        public static string ToStringForSelect(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture);
        }
    }
}
