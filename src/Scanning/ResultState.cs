namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// How a scan ended.
    /// </summary>
    public enum ResultState
    {
        /// <summary>The scan was canceled.</summary>
        Canceled,

        /// <summary>The scan succeeded.</summary>
        Successful,

        /// <summary>The scan failed.</summary>
        Failed,
    }
}
