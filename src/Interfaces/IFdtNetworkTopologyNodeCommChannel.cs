namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using LANLAVAN.BRAMENO.Progress;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Jigfdt.Fdt100;
    using OEMFDTContainer.Runtime;
    using global::Fdt;

    /// <summary>
    /// A node of a communication channel of a DTM, holding the DTMs connected to it.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeCommChannel : IFdtNetworkTopologyNode, IProgressProvider
    {
        /// <summary>
        /// Gets the ID of the communication channel.
        /// </summary>
        string ChannelId { get; }

        /// <summary>
        /// Gets the DTMs of the communication channel.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtm> ChildDtms { get; }

        /// <summary>
        /// Gets the DTM device nodes of the communication channel.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtmDevice> DeviceDtms { get; }

        /// <summary>
        /// Gets the DTM of the communication channel.
        /// </summary>
        IFdtNetworkTopologyNodeDtm Dtm { get; }

        /// <summary>
        /// Gets the FDT1.2.x communication channel object.
        /// </summary>
        IFdtCommunication FdtChannel { get; }

        /// <summary>
        /// Gets the DTM gateway nodes of the communication channel.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtmGateway> GatewayDtms { get; }

        /// <summary>
        /// Gets the RuntimeFrame communication channel proxy.
        /// </summary>
        ICommChannelProxy RuntimeFrameCommChannelProxy { get; }

        /// <summary>
        /// Gets the supported protocols of this communications channel.
        /// </summary>
        ReadOnlyCollection<global::Fdt.BusCategory> SupportedProtocols { get; }

        /// <summary>
        /// Adds the selected DTM to the communication channel.
        /// </summary>
        /// <returns>Newly created DTM.</returns>
        IFdtNetworkTopologyNodeDtm AddDtm();

        /// <summary>
        /// Adds the specified DTM device type to the communication channel.
        /// </summary>
        /// <param name="dtmDeviceTypeInfo">DTM device type to add.</param>
        /// <returns>New Dtm node.</returns>
        IFdtNetworkTopologyNodeDtm AddDtm(IDtmDeviceTypeInfo dtmDeviceTypeInfo);

        /// <summary>
        /// Imports a DTM.
        /// </summary>
        /// <param name="name">Name of the imported DTM.</param>
        /// <param name="dtmNode">DTM node of the import file.</param>
        /// <returns>created DTM node.</returns>
        IFdtNetworkTopologyNodeDtm ImportDtm(string name, global::Fdt.Frame.ImportExport.DtmNode dtmNode);
    }
}
