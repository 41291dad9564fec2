namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// The FDT container: its host, its active DTM catalog and its projects; it finds DTM nodes.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainer
    {
        /// <summary>
        /// Gets the active DTM catalog.
        /// </summary>
        IDtmCatalog ActiveDtmCatalog { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Creates a project.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <returns>The new project.</returns>
        IFdtProject CreateProject(string projectName);

        /// <summary>
        /// Finds the node of a DTM in the open project.
        /// </summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <returns>The node, or <c>null</c>.</returns>
        IFdtNetworkTopologyNodeDtm FindDtmNetworkTopologyNodeByDtmId(string dtmId);

        /// <summary>
        /// Opens a project.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <param name="dataAccessMode">The access mode.</param>
        /// <returns>The project.</returns>
        IFdtProject OpenProject(string projectName, DataAccessModeEnum dataAccessMode);

        /// <summary>
        /// Gets the container runtime.
        /// </summary>
        RuntimeFrame RuntimeFrame { get; }

        /// <summary>
        /// Raised when the runtime is about to start.
        /// </summary>
        event EventHandler FrameStarting;

        /// <summary>
        /// Raised when the runtime stopped.
        /// </summary>
        event EventHandler FrameStopped;
    }
}
