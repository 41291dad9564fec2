namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// Where errors are reported.
    /// </summary>
    public interface IReportError
    {
        /// <summary>
        /// Reports an error.
        /// </summary>
        /// <param name="description">The text of the error.</param>
        void ReportError(string description);

        /// <summary>
        /// Reports an error and the exception that caused it.
        /// </summary>
        /// <param name="description">The text of the error.</param>
        /// <param name="ex">The exception.</param>
        void ReportError(string description, System.Exception ex);
    }
}
