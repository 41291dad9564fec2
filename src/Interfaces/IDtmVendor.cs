namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A DTM vendor of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmVendor
    {
        /// <summary>
        /// See base class interface.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string Name { get; }
    }
}
