namespace LANLAVAN.BRAMENO.Fdt
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The DTM catalog.
    /// </summary>
    public interface IDtmCatalog
    {
        /// <summary>
        /// Gets the device types.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypes { get; }
    }
}
