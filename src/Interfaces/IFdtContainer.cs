using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The FDT container.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainer
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the DTM node of the open project with the DTM id, or <c>null</c>.
        /// </summary>
        IFdtNetworkTopologyNodeDtm FindDtmNetworkTopologyNodeByDtmId(string dtmId);
    }
}
