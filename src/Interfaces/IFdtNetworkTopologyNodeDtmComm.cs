namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A node of a communication DTM.
    /// </summary>
    public interface IFdtNetworkTopologyNodeDtmComm : IFdtNetworkTopologyNodeDtm
    {
    }
}
