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
    }
}
