namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// The callbacks into the OEM application that hosts the container.
    /// </summary>
    [CLSCompliant(false)]
    public interface IOemCallback
    {
        /// <summary>
        /// Gets the callbacks about the DTM catalog, or <c>null</c>.
        /// </summary>
        IOemCallbackDtmCatalog DtmCatalog { get; }
    }
}
