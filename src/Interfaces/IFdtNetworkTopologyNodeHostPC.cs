namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The root node of a network topology, under which the communication DTMs sit.
    /// </summary>
    public interface IFdtNetworkTopologyNodeHostPC
    {
        /// <summary>
        /// Adds a communication DTM.
        /// </summary>
        /// <param name="dtmDeviceType">The device type of the DTM.</param>
        /// <returns>The new node.</returns>
        IFdtNetworkTopologyNodeDtmComm AddCommDtm(IDtmDeviceTypeInfo dtmDeviceType);
    }
}
