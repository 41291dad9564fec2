/*
 * Builds a network topology over a mocked container host whose topology configuration is a real
 * object, so limit changes reach the topology and its Host PC node. The tests show that the
 * configuration event fires only when a value really changes. They also show that reaching the
 * comm DTM limit refuses further adds with a single warning, and that the Host PC's add commands
 * turn off and on as the limit moves.
 */
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.DefaultHost;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.UI;
using Moq;
using OEMFDTContainer.Runtime;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultWrapper
{
    public class FdtNetworkTopologyTests
    {
        /// <summary>
        /// Command id by which the Host PC node's add commands are found.
        /// </summary>
        private const string AddNodeCommandId = "AddNode_094D8A56-A997-44AC-9490-005208860469";

        private readonly Mock<IFdtContainerHost> host = new Mock<IFdtContainerHost>();

        private readonly Mock<IUIHost> userInterface = new Mock<IUIHost>();

        private readonly FdtTopologyConfiguration configuration;

        private readonly FdtNetworkTopology topology;

        public FdtNetworkTopologyTests()
        {
            this.configuration = new FdtTopologyConfiguration(this.host.Object);
            this.host.SetupGet(h => h.FdtTopologyConfiguration).Returns(this.configuration);
            this.host.SetupGet(h => h.UserInterface).Returns(this.userInterface.Object);
            this.host.SetupGet(h => h.ProgressHandler).Returns(new Mock<IProgressHandler>().Object);
            var factory = new Mock<IFdtContainerWrapperFactory>();
            // The factory builds a new Host PC node on each call, on the same mocked host.
            factory.Setup(f => f.CreateFdtNetworkTopologyNodeHostPC()).Returns(() => new FdtNetworkTopologyNodeHostPC(this.host.Object, "Host PC"));
            this.host.SetupGet(h => h.WrapperFactory).Returns(factory.Object);
            var runtimeTopology = new Mock<ITopology>();
            // Gives the runtime topology a real events object to hand out.
            runtimeTopology.SetupGet(t => t.Events).Returns(new TopologyEvents());
            this.topology = new FdtNetworkTopology(this.host.Object, Mock.Of<IFdtProject>(), runtimeTopology.Object);
        }

        [Fact]
        public void TopologyConfigurationRaisesChangedOnlyForRealChanges()
        {
            int changes = 0;
            this.configuration.ConfigurationChanged += (sender, e) => changes++;

            this.configuration.CommDtmLimit = 3;
            // Assigning 3 a second time raises nothing, and neither does long.MaxValue, which
            // shows it is already the device limit's value, so only the first assignment counts.
            this.configuration.CommDtmLimit = 3;
            this.configuration.DeviceDtmLimit = long.MaxValue;

            Assert.Equal(1, changes);
        }

        [Fact]
        public void CommDtmLimitIsReachedWhenTheCountEqualsItAndAddingIsRefused()
        {
            this.configuration.CommDtmLimit = 1;
            Assert.False(this.topology.CommDtmLimitReached);

            this.AddCommDtm();

            Assert.Single(this.topology.CommDtms);
            Assert.True(this.topology.CommDtmLimitReached);
            // With one comm DTM and a limit of 1 the count equals the limit, so the check with
            // true throws. The warning is shown exactly once, which means the add itself showed
            // none.
            Assert.Throws<FdtException>(() => this.topology.CheckForCommDtmLimit(true));
            this.userInterface.Verify(u => u.DisplayMessage(It.IsAny<string>(), It.IsAny<string>(), MessageButton.OK, MessageType.Warning, DefaultMessageButton.Second), Times.Once());
        }

        [Fact]
        public void HostPcAddCommandFollowsTheCommDtmLimit()
        {
            this.configuration.CommDtmLimit = 1;
            this.AddCommDtm();
            Assert.All(this.topology.HostPC.FindCommands(AddNodeCommandId), command => Assert.False(command.Enabled));

            // Raising the limit enables the add commands again without any new add; two such
            // commands are found on the Host PC.
            this.configuration.CommDtmLimit = 2;

            Assert.Equal(2, this.topology.HostPC.FindCommands(AddNodeCommandId).Count());
            Assert.All(this.topology.HostPC.FindCommands(AddNodeCommandId), command => Assert.True(command.Enabled));
        }

        private void AddCommDtm()
        {
            // CallBase lets the node's own code run, and As adds the comm DTM interface so that
            // the topology counts the node among CommDtms.
            var commDtm = new Mock<FdtNetworkTopologyNode>(this.host.Object, "C1") { CallBase = true };
            commDtm.As<IFdtNetworkTopologyNodeDtmComm>();
            ((FdtNetworkTopologyNodeHostPC)this.topology.HostPC).AddNodeAsChild(commDtm.Object);
        }
    }
}
