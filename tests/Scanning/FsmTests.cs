/*
 * Checks that the FsmHart12X state machine copes with a channel that answers a connect request
 * synchronously, from inside ConnectRequest, before that call has returned. Mocks supply a DTM
 * reporting FDT 1.2 and a device at bus address 0, and the nested AnsweringDevice delivers its
 * ConnectResponse at once. The test then expects the machine to be online with the answer's
 * communication reference and no timer left running.
 */
using System;
using System.Threading;
using Jigfdt.Fdt100;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X;
using Moq;
using OEMFDTContainer.Runtime;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Scanning
{
    public class FsmTests
    {
        [Fact]
        public void AnAnswerArrivingInsideTheRequestCallIsHandledAfterTheRequest()
        {
            var dtm = new Mock<IFdtNetworkTopologyNodeDtm>();
            dtm.SetupGet(d => d.FdtVersion).Returns(new FDTVersion(new Version(1, 2)));
            var channel = new Mock<IFdtNetworkTopologyNodeCommChannel>();
            channel.SetupGet(c => c.Dtm).Returns(dtm.Object);
            channel.SetupGet(c => c.FdtChannel).Returns(new AnsweringDevice());
            var device = new Mock<IFsmPhysicalDeviceInformation>();
            device.SetupGet(d => d.BusAddress).Returns("0");
            device.SetupGet(d => d.DeviceTag).Returns("TT101");
            using (var fsm = new FsmHart12X(device.Object, channel.Object, null))
            {
                fsm.Initialize();

                // The connect request event carries a 30 second timeout and a wait handle that
                // starts unset.
                fsm.ReceiveEvent(fsm.CreateEventConnectRequest(TimeSpan.FromSeconds(30), new AutoResetEvent(false)));

                // Reaching the online state shows that the early answer was processed after the
                // request rather than lost.
                Assert.True(fsm.IsCurrentState(typeof(LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase.StateOnline)));
                // 42 is the communicationReference attribute of the answer's ConnectResponse.
                Assert.Equal("42", fsm.CommunicationReference);
                // No timer remains registered, so the connect timeout was removed once the answer
                // was handled.
                Assert.Empty(fsm.TimerHandler.Names);
            }
        }

        /// <summary>A device that answers a connect request before the request call returns.</summary>
        private sealed class AnsweringDevice : IFdtCommunication
        {
            public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string request)
            {
                // The response callback runs before ConnectRequest returns true, which is the
                // ordering the test exercises.
                callback.OnConnectResponse(invokeId, "<FDT xmlns=\"x-schema:FDTHARTCommunicationSchema.xml\"><ConnectResponse communicationReference=\"42\"/></FDT>");
                return true;
            }

            public bool DisconnectRequest(string invokeId, string request) => false;

            public bool TransactionRequest(string invokeId, string request) => false;
        }
    }
}
