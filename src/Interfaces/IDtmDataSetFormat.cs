namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A data set format of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmDataSetFormat
    {
        /// <summary>
        /// Gets the description of the data set format.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the DTM catalog the data set format belongs to.
        /// </summary>
        /// <value>The DTM catalog.</value>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets the FDT container the catalog belongs to.
        /// </summary>
        /// <value>The FDT container.</value>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the ID of the data set format.
        /// </summary>
        /// <value>The id.</value>
        Guid Id { get; }
    }
}
