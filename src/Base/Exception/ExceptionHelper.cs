namespace LANLAVAN.BRAMENO.Exception
{
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Builds texts from exceptions.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Builds a message from a text and the messages of an exception and its inner exceptions, one per line.
        /// </summary>
        /// <param name="message">The leading text.</param>
        /// <param name="exception">The exception, or <c>null</c>.</param>
        /// <returns>The message.</returns>
        public static string BuildExceptionMessage(string message, System.Exception exception)
        {
            var builder = new StringBuilder(message ?? string.Empty);

            for (var current = exception; current != null; current = current.InnerException)
            {
                if (builder.Length > 0)
                {
                    builder.AppendLine();
                }

                builder.AppendFormat(CultureInfo.CurrentCulture, "{0}", current.Message);
            }

            return builder.ToString();
        }
    }
}
