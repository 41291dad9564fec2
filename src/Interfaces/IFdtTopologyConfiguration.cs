namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// The limits of the network topology.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtTopologyConfiguration
    {
        /// <summary>
        /// Raised when a limit has changed.
        /// </summary>
        event EventHandler ConfigurationChanged;

        /// <summary>
        /// Gets or sets the largest number of communication DTMs.
        /// </summary>
        long CommDtmLimit { get; set; }

        /// <summary>
        /// Gets or sets the largest number of device DTMs.
        /// </summary>
        long DeviceDtmLimit { get; set; }

        /// <summary>
        /// Gets or sets the largest number of gateway DTMs.
        /// </summary>
        long GatewayDtmLimit { get; set; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }
    }
}
