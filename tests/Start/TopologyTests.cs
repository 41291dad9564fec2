/*
 * Checks that the topology refuses a device DTM past the configured limit, and that removing a
 * device node takes it out of both the topology and its channel.
 */
using System.Linq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Start
{
    /// <summary>Building the network topology.</summary>
    [Collection("Frame")]
    public class TopologyTests
    {
        [Fact]
        public void NoDeviceDtmPastTheLimitAndARemovedNodeLeavesTheTopology()
        {
            using (var frame = new FrameFixture())
            {
                // With a limit of 1 the first device fits and a second one is refused.
                frame.Host.FdtTopologyConfiguration.DeviceDtmLimit = 1;
                var topology = frame.Container.CreateProject("P1").NetworkTopology;
                var channel = topology.HostPC.AddCommDtm(frame.DeviceType("HART Modem")).CommChannels.Single();
                var device = channel.AddDtm(frame.DeviceType("Pressure Transmitter PH200"));

                // The refused add throws and leaves the topology with its single device.
                Assert.Throws<FdtException>(() => channel.AddDtm(frame.DeviceType("Temperature Transmitter TH300")));
                Assert.Single(topology.DeviceDtms);

                // After the removal neither the topology nor the channel lists the device.
                device.Remove(false, true, false);
                Assert.Empty(topology.DeviceDtms);
                Assert.Empty(channel.ChildDtms);
            }
        }
    }
}
