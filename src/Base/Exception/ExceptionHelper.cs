using System.Text;

namespace LANLAVAN.BRAMENO.Exception
{
    /// <summary>
    /// Builds texts from exceptions.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Builds a message from a text and the messages of an exception and its inner exceptions,
        /// one a line.
        /// </summary>
        /// <param name="message">The text that says what failed.</param>
        /// <param name="exception">The exception.</param>
        /// <returns>The message.</returns>
        public static string BuildExceptionMessage(string message, System.Exception exception)
        {
            var text = new StringBuilder(message);
            for (System.Exception current = exception; current != null; current = current.InnerException)
            {
                text.AppendLine();
                text.Append(current.Message);
            }

            return text.ToString();
        }
    }
}
