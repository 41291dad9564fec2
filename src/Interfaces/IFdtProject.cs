namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// An open project: its name and its network topology.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtProject : IDisposable
    {
        /// <summary>
        /// Gets the container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the network topology of the project.
        /// </summary>
        IFdtNetworkTopology NetworkTopology { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        /// Closes the project.
        /// </summary>
        /// <param name="silent">True to ask the user nothing.</param>
        /// <param name="save">True to save first.</param>
        /// <param name="force">True to close even if a DTM refuses.</param>
        void Close(bool silent, bool save, bool force);

        /// <summary>
        /// Saves the project.
        /// </summary>
        void Save();
    }
}
