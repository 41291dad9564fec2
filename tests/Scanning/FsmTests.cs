using System;
using System.Threading;
using System.Xml.XPath;
using Jigfdt.Fdt100;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X;
using OEMFDTContainer.Runtime;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Scanning
{
    public class FsmTests
    {
        [Fact]
        public void AnAnswerArrivingInsideTheRequestCallIsHandledAfterTheRequest()
        {
            var channel = new AnsweringChannel();
            using (var fsm = new FsmHart12X(channel, channel, null))
            {
                fsm.Initialize();

                fsm.ReceiveEvent(fsm.CreateEventConnectRequest(TimeSpan.FromSeconds(30), new AutoResetEvent(false)));

                Assert.True(fsm.IsCurrentState(typeof(LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase.StateOnline)));
                Assert.Equal("42", fsm.CommunicationReference);
                Assert.Empty(fsm.TimerHandler.Names);
            }
        }

        /// <summary>A channel whose device answers a connect request before the request call returns.</summary>
        private sealed class AnsweringChannel : IFdtNetworkTopologyNodeCommChannel, ITreeNode, IFdtCommunication, IFsmPhysicalDeviceInformation, IFdtNetworkTopologyNodeDtm
        {
            public string Name => "channel";

            public IFdtNetworkTopologyNodeDtm Dtm => this;

            public IFdtCommunication FdtChannel => this;

            public IFdtContainer FdtContainer => null;

            public string BusAddress => "0";

            public string DeviceTag => "TT101";

            public FDTVersion FdtVersion => new FDTVersion();

            public bool IsBusy => false;

            public IDtmDeviceTypeInfo AssignedDtmDeviceType => null;

            public IXPathNavigable DtmParameters => null;

            public string DtmParametersString { get; set; }

            public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string request)
            {
                callback.OnConnectResponse(invokeId, "<FDT xmlns=\"x-schema:FDTHARTCommunicationSchema.xml\"><ConnectResponse communicationReference=\"42\"/></FDT>");
                return true;
            }

            public bool DisconnectRequest(string invokeId, string request) => false;

            public bool TransactionRequest(string invokeId, string request) => false;

            public IDtmProxy OpenDtm() => null;
        }
    }
}
