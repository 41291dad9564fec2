namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The network topology of a project.
    /// </summary>
    public interface IFdtNetworkTopology
    {
        /// <summary>
        /// Gets the root node, the Host PC.
        /// </summary>
        IFdtNetworkTopologyNodeHostPC HostPC { get; }
    }
}
