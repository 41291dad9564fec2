// Part of the stand-in for the FDT container runtime: the proxy of a communication channel of an open
// FDT 1.2 DTM, which also offers the channel's FDT 1.2 communication interface (IFDT12xCommChannelProxy).
namespace OEMFDTContainer.Runtime
{
    using Jigfdt.Fdt100;

    /// <summary>
    /// A communication channel of an FDT 1.2 DTM of the runtime stand-in.
    /// </summary>
    internal class RuntimeFdt12xCommChannelProxy : RuntimeCommChannelProxy, IFDT12xCommChannelProxy
    {
        public RuntimeFdt12xCommChannelProxy(RuntimeDtmProxy dtm, PlantBus bus)
            : base(dtm, bus)
        {
            this.FDTChannel = new SimulatedFdtCommunication(bus);
        }

        /// <summary>Gets the channel's FDT 1.2 communication, answered by the devices on the bus.</summary>
        public IFdtCommunication FDTChannel { get; private set; }
    }
}
