namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// FDT callbacks into the program that embeds the module.
    /// </summary>
    public interface IOemCallbackFdt
    {
        /// <summary>
        /// Creates the device report of the print project the formatter holds.
        /// </summary>
        /// <param name="printProjectFormatter">The formatter that asks.</param>
        /// <returns>The report.</returns>
        string UploadDeviceReport(IPrintProjectFormatter printProjectFormatter);
    }
}
