namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// An FDT 2 user interface manifest of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmUIManifest
    {
        /// <summary>
        /// See base class interface.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        IFdtContainer FdtContainer { get; }
    }
}
