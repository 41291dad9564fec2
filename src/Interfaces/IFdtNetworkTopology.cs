namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// The network topology of a project.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopology
    {
        /// <summary>
        /// Gets the project.
        /// </summary>
        IFdtProject FdtProject { get; }

        /// <summary>
        /// Gets the root node, the Host PC.
        /// </summary>
        IFdtNetworkTopologyNodeHostPC HostPC { get; }

        /// <summary>
        /// Checks that another device DTM may be added; throws if the limit is reached.
        /// </summary>
        /// <param name="showMessage">Whether the user is told when the limit is reached.</param>
        void CheckForDeviceDtmLimit(bool showMessage);
    }
}
