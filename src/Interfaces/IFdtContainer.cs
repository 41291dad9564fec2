namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The FDT container: its host, its active DTM catalog and its projects.
    /// </summary>
    public interface IFdtContainer
    {
        /// <summary>
        /// Gets the host of the container.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the DTM catalog in use.
        /// </summary>
        IDtmCatalog ActiveDtmCatalog { get; }

        /// <summary>
        /// Creates a project.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <returns>The new project.</returns>
        IFdtProject CreateProject(string projectName);
    }
}
