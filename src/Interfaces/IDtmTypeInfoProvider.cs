namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using global::Fdt;
    using global::Fdt.Dtm;

    /// <summary>
    /// The type information of a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmTypeInfoProvider
    {
        /// <summary>
        /// See base class interface.
        /// </summary>
        ReadOnlyCollection<DeviceClassification> Classifications { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string ClassificationsAsString { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        Icon DeviceIcon { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        DtmCategory DtmType { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        ReadOnlyCollection<IHelpInfo> HelpInfos { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        ReadOnlyCollection<BusCategory> RequiredProtocols { get; }

        /// <summary>
        /// Gets the RuntimeFrame instance.
        /// </summary>
        /// <value>The RuntimeFrame instance.</value>
        OEMFDTContainer.Runtime.TypeInfoProvider RuntimeFrameTypeInfoProvider { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        ReadOnlyCollection<BusCategory> SupportedProtocols { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string Vendor { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string Version { get; }
    }
}
