using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Creates the wrappers of the DTM catalog's entries.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerWrapperFactoryDtmCatalog
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }
    }
}
