namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// The proxy of a module of a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmModuleProxy : IDisposable
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the node DTM.
        /// </summary>
        IFdtNetworkTopologyNodeDtm NodeDtm { get; }
    }
}
