using System;
using Jigfdt.Fdt100;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A communication channel node of the network topology.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeCommChannel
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
    }
}
