/*
 * Tests the connection wizard and its handler registry against a plant file with one HART
 * communication unit. Start installs a plant-based unit manager on the host and mocks the unit
 * choice so it answers OK with the first unit. The wizard tests then poll its Status or
 * ErrorInformation, because the wizard runs on a worker. They cover success, cancel during the
 * unit choice, and a DTM type missing from the catalog. The handler registry is reached through
 * ConnectionDocument and shared by every test, so a test that registers a handler removes it in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Fdt.AutoConnect;
using LANLAVAN.BRAMENO.Frame;
using LANLAVAN.BRAMENO.UI;
using Moq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.AutoConnect
{
    /// <summary>The connection wizard over the communication units of the plant file.</summary>
    [Collection("Frame")]
    public class ConnectionWizardTests
    {
        /// <summary>
        /// One communication DTM type named "HART Modem" and one bus that uses it. Its
        /// communication unit is expected to map to that DTM type, whose name the handler and the
        /// error message use.
        /// </summary>
        private const string PlantWithOneUnit =
            "<Plant><DtmType Id='7c1a0001-5e1f-4a51-9c11-000000000001' Name='HART Modem' Vendor='V' Version='1.2.0' Category='Communication'>"
            + "<Supports Protocol='036D1498-387B-11D4-86E1-00E0987270B9' Name='HART'/></DtmType>"
            + "<Bus DtmType='7c1a0001-5e1f-4a51-9c11-000000000001' Channel='HART' Protocol='036D1498-387B-11D4-86E1-00E0987270B9' Name='HART loop'/></Plant>";

        /// <summary>
        /// Registered as "Foo1.2": lookup ignores case ("foo1.2" finds it) but is not a prefix
        /// match ("Foo" gives null). "*" gives the default handler, and removal by name ignores
        /// case too.
        /// </summary>
        [Fact]
        public void RegistryFindsHandlersByNameIgnoringCaseAndHoldsTheDefault()
        {
            var registry = new ConnectionWizardDtmHandlerRegistry();
            var handler = new RecordingHandler("Foo1.2");
            registry.RegisterDtmHandler(handler);

            Assert.Same(handler, registry.GetDtmHandlerByDtmName("foo1.2"));
            Assert.IsType<ConnectionWizardDtmHandlerDefault>(registry.GetDtmHandlerByDtmName("*"));
            Assert.Null(registry.GetDtmHandlerByDtmName("Foo"));
            registry.RemoveDtmHandler("FOO1.2");
            Assert.Null(registry.GetDtmHandlerByDtmName("Foo1.2"));
        }

        [Fact]
        public void WizardCreatesTheProjectWithTheUnitsCommDtmAndRunsItsHandler()
        {
            var handler = new RecordingHandler("HART Modem");
            ConnectionDocument.ConnectionWizardRegistry.RegisterDtmHandler(handler);
            try
            {
                using (var frame = new FrameFixture(PlantWithOneUnit))
                using (var wizard = Start(frame))
                {
                    // SpinUntil returns false after 30 seconds, so a wizard that never finishes
                    // fails the test instead of hanging it.
                    Assert.True(SpinWait.SpinUntil(() => wizard.Status != AsyncOperationStatus.Running, TimeSpan.FromSeconds(30)));

                    Assert.Equal(AsyncOperationStatus.Completed, wizard.Status);
                    // The document's project is the container's active one, the project the wizard
                    // created.
                    Assert.Same(frame.Container.ActiveProject, wizard.ConnectionDocument.FdtProject);
                    var commDtm = Assert.Single(frame.Container.ActiveProject.NetworkTopology.CommDtms);
                    Assert.Equal("HART Modem", commDtm.AssignedDtmDeviceType.Name);
                    // The handler was picked by the DTM type name and asked to configure exactly
                    // that one comm DTM, once.
                    Assert.Same(commDtm, Assert.Single(handler.Configured));
                    Assert.Equal(100, wizard.ProgressItem.Percentage);
                }
            }
            finally
            {
                // Removed even when an assert fails, so the handler does not stay in the shared
                // registry for later tests.
                ConnectionDocument.ConnectionWizardRegistry.RemoveDtmHandler(handler);
            }
        }

        [Fact]
        public void CancelWhileTheUnitIsChosenEndsTheWizardCanceled()
        {
            using (var frame = new FrameFixture(PlantWithOneUnit))
            using (var canceling = new ManualResetEventSlim())
            {
                // The unit choice answers once Cancel has asked the worker to stop and waits for it.
                frame.UserInterface.Setup(u => u.WaitWhileTrueAndDoEvents(It.IsAny<Func<bool>>(), It.IsAny<TimeSpan>()))
                    .Returns((Func<bool> condition, TimeSpan timeout) =>
                    {
                        canceling.Set();
                        return SpinWait.SpinUntil(() => !condition(), timeout);
                    });
                // The mocked unit choice blocks the worker until Cancel has entered the mocked
                // wait. This fixes the order: Cancel always lands while the unit is being chosen.
                using (var wizard = Start(frame, () => canceling.Wait(TimeSpan.FromSeconds(30))))
                {
                    // No polling follows, so Cancel must return true only after the worker has
                    // stopped and set the status.
                    Assert.True(wizard.Cancel());

                    Assert.Equal(AsyncOperationStatus.Canceled, wizard.Status);
                    // A cancel is not an error, so no error information is kept.
                    Assert.Null(wizard.ErrorInformation);
                }
            }
        }

        [Fact]
        public void WizardFailsWhenTheUnitsCommDtmIsNotInTheCatalog()
        {
            // With the catalog not updated, the plant's DTM type cannot be found, and the wizard
            // must fail.
            using (var frame = new FrameFixture(PlantWithOneUnit, updateCatalog: false))
            using (var wizard = Start(frame))
            {
                // ErrorInformation is polled because it is the last thing the test needs; Status
                // alone is then checked once.
                Assert.True(SpinWait.SpinUntil(() => wizard.ErrorInformation != null, TimeSpan.FromSeconds(30)));
                Assert.Equal(AsyncOperationStatus.Failed, wizard.Status);
                Assert.Equal(string.Format(Properties.Resources.CommunicatonDtm_NotFoundInDtmCatalogPleaseInstallIt, "HART Modem"), wizard.ErrorInformation.Message);
            }
        }

        /// <summary>
        /// Sets the unit manager on the host as the frame does and starts the wizard with its units; the
        /// unit choice answers OK with the first unit, after the wait given.
        /// </summary>
        private static ConnectionWizard Start(FrameFixture frame, Action beforeAnswer = null)
        {
            // The wizard is given the units of this manager, which builds them from the plant's
            // buses through the runtime frame.
            frame.Host.CommunicationUnitManagerUsb = new PlantCommunicationUnitManager(frame.Container.RuntimeFrame);
            frame.UserInterface.Setup(u => u.SelectSingleCommunicationUnit(It.IsAny<string>(), It.IsAny<ReadOnlyCollection<ICommunicationUnit>>(), It.IsAny<MessageButton>(), It.IsAny<DefaultMessageButton>()))
                .Returns((string title, ReadOnlyCollection<ICommunicationUnit> units, MessageButton buttons, DefaultMessageButton defaultButton) =>
                {
                    // Runs on the wizard's worker before the answer, so a test can hold the unit
                    // choice open.
                    beforeAnswer?.Invoke();
                    return new SelectSingleCommunicationUnitResult(ResultMessage.OK, units.First());
                });
            var wizard = new ConnectionWizard(frame.Container, frame.Host.CommunicationUnitManagerUsb.CommunicationUnits);
            wizard.Start();
            return wizard;
        }

        /// <summary>
        /// Records each DTM the wizard asks it to configure; SupportedDtm is the name the registry
        /// matches it by.
        /// </summary>
        private sealed class RecordingHandler : ConnectionWizardDtmHandlerBase
        {
            private readonly string supportedDtm;

            public RecordingHandler(string supportedDtm)
            {
                this.supportedDtm = supportedDtm;
            }

            public override string SupportedDtm => this.supportedDtm;

            public List<IFdtNetworkTopologyNodeDtm> Configured { get; } = new List<IFdtNetworkTopologyNodeDtm>();

            public override void ConfigureDtm(IFdtNetworkTopologyNodeDtm dtmToConfigure) => this.Configured.Add(dtmToConfigure);
        }
    }
}
