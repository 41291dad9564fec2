namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A device classification of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmDeviceClassification
    {
        /// <summary>
        /// Gets the name of the classification.
        /// </summary>
        /// <value>The classification.</value>
        string Classification { get; }

        /// <summary>
        /// Gets the device types.
        /// </summary>
        /// <value>The device types.</value>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes { get; }

        /// <summary>
        /// Gets the domain the classification belongs to.
        /// </summary>
        /// <value>The domain.</value>
        string Domain { get; }

        /// <summary>
        /// Gets the DTM catalog the classification belongs to.
        /// </summary>
        /// <value>The DTM catalog.</value>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets the FDT container the catalog belongs to.
        /// </summary>
        /// <value>The FDT container.</value>
        IFdtContainer FdtContainer { get; }
    }
}
