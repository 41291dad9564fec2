namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A node of a gateway DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeDtmGateway : IFdtNetworkTopologyNodeDtm
    {

    }
}
