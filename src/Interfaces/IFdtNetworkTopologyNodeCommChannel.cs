using System;
using Jigfdt.Fdt100;
using LANLAVAN.BRAMENO.Progress;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A communication channel node of the network topology.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeCommChannel : IFdtNetworkTopologyNode, LANLAVAN.BRAMENO.Progress.IProgressProvider
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the DTM the channel belongs to.
        /// </summary>
        IFdtNetworkTopologyNodeDtm Dtm { get; }

        /// <summary>
        /// Gets the FDT 1.2 communication of the channel.
        /// </summary>
        IFdtCommunication FdtChannel { get; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the network topology the channel belongs to.
        /// </summary>
        IFdtNetworkTopology NetworkTopology { get; }

        /// <summary>
        /// Adds a DTM of the device type under the channel.
        /// </summary>
        IFdtNetworkTopologyNodeDtm AddDtm(IDtmDeviceTypeInfo dtmDeviceTypeInfo);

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
        /// Imports a DTM.
        /// </summary>
        /// <param name="name">Name of the imported DTM.</param>
        /// <param name="dtmNode">DTM node of the import file.</param>
        /// <returns>created DTM node.</returns>
        IFdtNetworkTopologyNodeDtm ImportDtm(string name, global::Fdt.Frame.ImportExport.DtmNode dtmNode);
    }
}
