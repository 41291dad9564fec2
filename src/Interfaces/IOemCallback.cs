using System;
namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Callbacks into the program that embeds the module, grouped by topic.
    /// </summary>
    public interface IOemCallback
    {
        /// <summary>
        /// Gets the FDT callbacks, or null.
        /// </summary>
        IOemCallbackFdt Fdt { get; }

        /// <summary>
        /// Gets the callbacks about the DTM catalog, or <c>null</c>.
        /// </summary>
        IOemCallbackDtmCatalog DtmCatalog { get; }
    }
}
