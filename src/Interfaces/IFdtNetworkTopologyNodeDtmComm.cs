namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A node of a communication DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeDtmComm : IFdtNetworkTopologyNodeDtm
    {
        /// <summary>
        /// Null when the parent node is not a host PC node.
        /// </summary>
        IFdtNetworkTopologyNodeHostPC HostPC { get; }
    }
}
