namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    /// <summary>
    /// The data and the state of a connection wizard run, and its steps.
    /// </summary>
    public interface IConnectionDocument
    {
        /// <summary>
        /// Gets the step the run has reached.
        /// </summary>
        ConnectionWizardState State { get; }

        /// <summary>
        /// Gets the project the run created.
        /// </summary>
        IFdtProject FdtProject { get; }

        /// <summary>
        /// Gets the communication DTM the run added.
        /// </summary>
        IFdtNetworkTopologyNodeDtmComm CommunicationDtm { get; }

        /// <summary>
        /// Creates the project.
        /// </summary>
        void CreateNewFdtProject();

        /// <summary>
        /// Lets the user choose the communication unit.
        /// </summary>
        void SelectCommunicationUnit();

        /// <summary>
        /// Lets the user choose the communication DTM.
        /// </summary>
        void SelectCommunicationDtmToUse();

        /// <summary>
        /// Configures the communication DTM through its handler.
        /// </summary>
        void CheckForCommunicationDtmConfiguration();
    }
}
