// Part of the stand-in for the FDT container runtime: the proxy of a communication channel of an open
// DTM (ICommChannelProxy), one per bus of the DTM's type in the plant file.
namespace OEMFDTContainer.Runtime
{
    using System.Collections.Generic;
    using System.Linq;
    using global::Fdt;
    using global::Fdt.Communication;

    /// <summary>
    /// A communication channel of the runtime stand-in.
    /// </summary>
    internal class RuntimeCommChannelProxy : ICommChannelProxy
    {
        public RuntimeCommChannelProxy(RuntimeDtmProxy dtm, PlantBus bus)
        {
            this.Dtm = dtm;
            this.Bus = bus;
            BusCategory declared = dtm.Item.DtmType.SupportedProtocols.FirstOrDefault(protocol => protocol.ProtocolId == bus.ProtocolId);
            this.SupportedProtocols = new List<BusCategory> { new BusCategory { ProtocolId = bus.ProtocolId, ProtocolName = declared != null ? declared.ProtocolName : bus.Name } };
        }

        public RuntimeDtmProxy Dtm { get; private set; }

        public PlantBus Bus { get; private set; }

        public string ChannelID
        {
            get { return this.Bus.ChannelId; }
        }

        public IList<BusCategory> SupportedProtocols { get; private set; }

        public void Scan(ScanRequest scanRequest, DTMScanResultHandler progressCallback, DTMScanResultHandler finishedCallback)
        {
            throw new System.NotSupportedException("Scanning is not simulated yet.");
        }

        public void Dispose()
        {
        }
    }
}
