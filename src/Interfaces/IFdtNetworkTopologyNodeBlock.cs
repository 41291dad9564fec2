namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A node of a block of a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeBlock : IFdtNetworkTopologyNode
    {

    }
}
