namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    /// <summary>
    /// The step a connection wizard run has reached.
    /// </summary>
    public enum ConnectionWizardState
    {
        /// <summary>
        /// Nothing done yet.
        /// </summary>
        Uninitialized,

        /// <summary>
        /// The project is created.
        /// </summary>
        FdtProjectCreated,

        /// <summary>
        /// The communication unit is chosen, or the communication DTMs to choose from are set.
        /// </summary>
        CommunicationUnitSelected,

        /// <summary>
        /// The communication DTM is added to the project.
        /// </summary>
        CommunicationDtmToUseSelected,

        /// <summary>
        /// The communication DTM is configured; the run is complete.
        /// </summary>
        CheckedForCommunicationDtmConfiguration,

        /// <summary>
        /// The user canceled the run.
        /// </summary>
        Canceled,
    }
}
