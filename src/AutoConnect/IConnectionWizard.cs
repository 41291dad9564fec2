namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    /// <summary>
    /// The connection wizard: a task that creates a project with a communication DTM.
    /// </summary>
    public interface IConnectionWizard : ITaskItem
    {
        /// <summary>
        /// Gets the document with the data and the state of the run.
        /// </summary>
        IConnectionDocument ConnectionDocument { get; }

        /// <summary>
        /// Gets the FDT container the wizard works in.
        /// </summary>
        IFdtContainer FdtContainer { get; }
    }
}
