namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A device vendor of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmDeviceVendor
    {
        /// <summary>
        /// Gets DeviceTypes.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes { get; }

        /// <summary>
        /// Gets DtmCatalog.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets FdtContainer.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets Name.
        /// </summary>
        string Name { get; }
    }
}
