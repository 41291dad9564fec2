using System;
using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmCatalog
    {
        /// <summary>
        /// Gets the DTM device types.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypes { get; }
    }
}
