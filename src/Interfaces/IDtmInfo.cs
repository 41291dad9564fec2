namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A DTM of the catalog.
    /// </summary>
    public interface IDtmInfo
    {
        /// <summary>
        /// Gets the version of the DTM.
        /// </summary>
        string Version { get; }
    }
}
