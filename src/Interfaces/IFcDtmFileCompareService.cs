namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Tells whether a DTM data set file fits a DTM.
    /// </summary>
    public interface IFcDtmFileCompareService
    {
        /// <summary>
        /// Gets or sets the DTM the files are compared with.
        /// </summary>
        FcDtmFilterParameter FcDtmFilterParameter { get; set; }

        /// <summary>
        /// Tells whether a file fits a DTM.
        /// </summary>
        /// <param name="dtmParameter">The DTM.</param>
        /// <param name="filePath">The file.</param>
        /// <returns><c>true</c> if it fits.</returns>
        bool FileMatchesDtm(FcDtmFilterParameter dtmParameter, string filePath);

        /// <summary>
        /// Tells whether a file fits the DTM set in <see cref="FcDtmFilterParameter"/>.
        /// </summary>
        /// <param name="filePath">The file.</param>
        /// <returns><c>true</c> if it fits.</returns>
        bool FileMatchesDtm(string filePath);
    }
}
