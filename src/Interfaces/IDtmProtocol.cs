namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A protocol of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmProtocol
    {
        /// <summary>
        /// Gets the devices requiring protocol.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IDtmDeviceTypeInfo> DevicesRequiringProtocol { get; }

        /// <summary>
        /// Gets the DTM catalog.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets the FDT container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the protocol ID.
        /// </summary>
        Guid ProtocolId { get; }
    }
}
