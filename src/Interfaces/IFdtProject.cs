namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An FDT project: its name and its network topology.
    /// </summary>
    public interface IFdtProject
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        /// Gets the network topology of the project.
        /// </summary>
        IFdtNetworkTopology NetworkTopology { get; }
    }
}
