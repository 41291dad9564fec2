namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A node to print.
    /// </summary>
    public interface IPrintNode
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the path of the device image.
        /// </summary>
        string Image { get; }

        /// <summary>
        /// Gets the node of the topology.
        /// </summary>
        IFdtNetworkTopologyNodeDtm Node { get; }

        /// <summary>
        /// Gets the print the node belongs to.
        /// </summary>
        IPrintProject PrintProject { get; }

        /// <summary>
        /// Gets the node as XML.
        /// </summary>
        string Xml { get; }
    }
}
