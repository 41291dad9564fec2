namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A node of a module of a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeModule : IFdtNetworkTopologyNode
    {

    }
}
