namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// The proxy of a process channel of a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmProcessChannelProxy : IDisposable
    {
        /// <summary>
        /// Gets the Runtime.IProcessChannelProxy.
        /// </summary>
        IProcessChannelProxy FdtProcessChannelProxy { get; }

        /// <summary>
        /// Gets the <see cref="IFdtContainerHost"/>.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the <see cref="IFdtNetworkTopologyNodeDtm"/>.
        /// </summary>
        IFdtNetworkTopologyNodeDtm NodeDtm { get; }
    }
}
