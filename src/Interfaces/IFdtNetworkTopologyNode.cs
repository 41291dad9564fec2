namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A node of the network topology of a project.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNode : ITreeNode, ICommandProvider
    {
        /// <summary>
        /// Gets the FDT container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the FDT project.
        /// </summary>
        IFdtProject FdtProject { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the network topology.
        /// </summary>
        IFdtNetworkTopology NetworkTopology { get; }

        /// <summary>
        /// Gets the parent node, or <c>null</c> for a root node.
        /// </summary>
        ITreeNode Parent { get; }
    }
}
