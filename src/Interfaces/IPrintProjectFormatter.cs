namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A task that turns a print project into an output document.
    /// </summary>
    public interface IPrintProjectFormatter : ITaskItem
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the output document.
        /// </summary>
        string Output { get; }

        /// <summary>
        /// Gets the print project.
        /// </summary>
        IPrintProject PrintProject { get; }

        /// <summary>
        /// Creates the output document.
        /// </summary>
        /// <returns>The document.</returns>
        string Print();
    }
}
