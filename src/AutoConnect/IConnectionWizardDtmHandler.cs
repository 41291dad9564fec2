namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    /// <summary>
    /// Configures DTMs of one kind during the connection wizard.
    /// </summary>
    public interface IConnectionWizardDtmHandler
    {
        /// <summary>
        /// Gets the name of the DTM handled, or "*" for all DTMs.
        /// </summary>
        string SupportedDtm { get; }

        /// <summary>
        /// Configures a DTM.
        /// </summary>
        /// <param name="dtmToConfigure">The node of the DTM.</param>
        void ConfigureDtm(IFdtNetworkTopologyNodeDtm dtmToConfigure);
    }
}
