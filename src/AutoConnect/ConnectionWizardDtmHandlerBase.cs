namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    /// <summary>
    /// Base class for handlers that configure a dtm during the connection wizard.
    /// </summary>
    public abstract class ConnectionWizardDtmHandlerBase : IConnectionWizardDtmHandler
    {
        /// <summary>
        /// Gets the dtm name that this handler supports or an asterisk if it supports all dtms.
        /// </summary>
        public abstract string SupportedDtm { get; }

        /// <summary>
        /// Configures the indicated Dtm.
        /// </summary>
        /// <param name="dtmToConfigure">The <see cref="IFdtNetworkTopologyNodeDtm"/> to configure.</param>
        public abstract void ConfigureDtm(IFdtNetworkTopologyNodeDtm dtmToConfigure);
    }

    /// <summary>
    /// Default handler that supports all dtms and performs no configuration.
    /// </summary>
    public class ConnectionWizardDtmHandlerDefault : ConnectionWizardDtmHandlerBase
    {
        /// <summary>
        /// Gets the dtm name that this handler supports or an asterisk if it supports all dtms.
        /// </summary>
        public override string SupportedDtm
        {
            get
            {
                // "*" is the key GetDtmHandler falls back to when neither name plus version nor
                // name alone has a handler. This handler therefore catches every DTM, and its
                // ConfigureDtm does nothing.
                return "*";
            }
        }

        /// <summary>
        /// Configures the indicated Dtm.
        /// </summary>
        /// <param name="dtmToConfigure">The <see cref="IFdtNetworkTopologyNodeDtm"/> to configure.</param>
        public override void ConfigureDtm(IFdtNetworkTopologyNodeDtm dtmToConfigure)
        {
        }
    }
}
