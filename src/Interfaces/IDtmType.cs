namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A DTM type of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmType
    {
        /// <summary>
        /// See base class interface.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes { get; }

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
        string Type { get; }
    }
}
