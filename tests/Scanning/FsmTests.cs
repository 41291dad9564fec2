using System;
using System.Threading;
using Jigfdt.Fdt100;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X;
using LANLAVAN.BRAMENO.Fdt.Tests.Fakes;
using OEMFDTContainer.Runtime;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Scanning
{
    public class FsmTests
    {
        [Fact]
        public void AnAnswerArrivingInsideTheRequestCallIsHandledAfterTheRequest()
        {
            var dtm = Fake.Of<IFdtNetworkTopologyNodeDtm>(("get_FdtVersion", a => new FDTVersion()));
            var communication = new AnsweringDevice();
            var channel = Fake.Of<IFdtNetworkTopologyNodeCommChannel>(("get_Dtm", a => dtm), ("get_FdtChannel", a => communication));
            var device = Fake.Of<IFsmPhysicalDeviceInformation>(("get_BusAddress", a => "0"), ("get_DeviceTag", a => "TT101"));
            using (var fsm = new FsmHart12X(device, channel, null))
            {
                fsm.Initialize();

                fsm.ReceiveEvent(fsm.CreateEventConnectRequest(TimeSpan.FromSeconds(30), new AutoResetEvent(false)));

                Assert.True(fsm.IsCurrentState(typeof(LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase.StateOnline)));
                Assert.Equal("42", fsm.CommunicationReference);
                Assert.Empty(fsm.TimerHandler.Names);
            }
        }

        /// <summary>A device that answers a connect request before the request call returns.</summary>
        private sealed class AnsweringDevice : IFdtCommunication
        {
            public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string request)
            {
                callback.OnConnectResponse(invokeId, "<FDT xmlns=\"x-schema:FDTHARTCommunicationSchema.xml\"><ConnectResponse communicationReference=\"42\"/></FDT>");
                return true;
            }

            public bool DisconnectRequest(string invokeId, string request) => false;

            public bool TransactionRequest(string invokeId, string request) => false;
        }
    }
}
