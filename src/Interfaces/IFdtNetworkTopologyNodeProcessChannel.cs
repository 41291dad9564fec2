namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using Jigfdt.Fdt100;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// A node of a process channel of a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeProcessChannel : IFdtNetworkTopologyNode
    {
        /// <summary>
        /// Gets the identifier of the channel.
        /// </summary>
        /// <value>
        /// The identifier of the channel.
        /// </value>
        string ChannelId { get; }

        /// <summary>
        /// Gets the path to the FDT channel within the topology.
        /// </summary>
        /// <value>
        /// The channel path.
        /// </value>
        string ChannelPath { get; }

        /// <summary>
        /// Gets the FDT channel object.
        /// </summary>
        /// <value>
        /// The FDT channel.
        /// </value>
        global::Jigfdt.Fdt100.IFdtChannel FdtChannel { get; }

        /// <summary>
        /// Gets the protocols this ProcessChannel supports.
        /// </summary>
        /// <value>
        /// The supported protocols.
        /// </value>
        System.Collections.ObjectModel.ReadOnlyCollection<global::Fdt.BusCategory> SupportedProtocols { get; }
    }
}
