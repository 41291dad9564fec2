using System.Collections.Generic;
using System.Collections.ObjectModel;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Fdt.AutoConnect;
using LANLAVAN.BRAMENO.UI;
using Moq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.AutoConnect
{
    public class ConnectionWizardTests
    {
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
        public void WizardCreatesProjectAddsTheUnitsCommDtmAndConfiguresItByName()
        {
            var handler = new RecordingHandler("hart comm");
            ConnectionDocument.ConnectionWizardRegistry.RegisterDtmHandler(handler);
            try
            {
                using (var host = new FakeFdtHost { UnitToSelect = new Unit("HART Comm") })
                using (var wizard = Run(host, out Container container))
                {
                    Assert.Equal(AsyncOperationStatus.Completed, wizard.Status);
                    Assert.Null(wizard.ErrorInformation);
                    Assert.Equal(ConnectionWizardState.CheckedForCommunicationDtmConfiguration, wizard.ConnectionDocument.State);
                    var project = Assert.Single(container.Projects);
                    Assert.Same(project.Project, wizard.ConnectionDocument.FdtProject);
                    Assert.Equal(36, project.Project.ProjectName.Length);
                    Assert.Equal("HART Comm", Assert.Single(project.CommDtms).AssignedDtmDeviceType.Name);
                    Assert.Same(wizard.ConnectionDocument.CommunicationDtm, Assert.Single(handler.Configured));
                }
            }
            finally
            {
                ConnectionDocument.ConnectionWizardRegistry.RemoveDtmHandler(handler);
            }
        }

        [Fact]
        public void WizardEndsCanceledWhenTheUserCancelsTheDtmChoice()
        {
            using (var host = new FakeFdtHost { Answer = ResultMessage.Cancel })
            using (var wizard = Run(host, out Container container))
            {
                Assert.Equal(AsyncOperationStatus.Canceled, wizard.Status);
                Assert.Equal(ConnectionWizardState.Canceled, wizard.ConnectionDocument.State);
                Assert.Empty(Assert.Single(container.Projects).CommDtms);
            }
        }

        [Fact]
        public void WizardFailsWhenTheUnitsCommDtmIsNotInstalled()
        {
            using (var host = new FakeFdtHost { UnitToSelect = new Unit("Missing Comm") })
            using (var wizard = Run(host, out _))
            {
                FakeFdtHost.WaitUntil(() => wizard.ErrorInformation != null);
                Assert.Equal(AsyncOperationStatus.Failed, wizard.Status);
                Assert.IsType<FdtException>(wizard.ErrorInformation);
                Assert.Equal(string.Format(Properties.Resources.CommunicatonDtm_NotFoundInDtmCatalogPleaseInstallIt, "Missing Comm"), wizard.ErrorInformation.Message);
            }
        }

        private static ConnectionWizard Run(FakeFdtHost host, out Container container)
        {
            var units = host.UnitToSelect == null ? new List<ICommunicationUnit>() : new List<ICommunicationUnit> { host.UnitToSelect };
            container = new Container(host.Host);
            var wizard = new ConnectionWizard(container.FdtContainer, new ReadOnlyCollection<ICommunicationUnit>(units));
            wizard.Start();
            FakeFdtHost.WaitUntil(() => wizard.Status != AsyncOperationStatus.Running);
            return wizard;
        }

        private sealed class Container
        {
            public Container(IFdtContainerHost host)
            {
                var deviceTypes = new ReadOnlyCollection<IDtmDeviceTypeInfo>(new[] { FakeFdtHost.DeviceType("HART Comm", "1.0") });
                var catalog = new Mock<IDtmCatalog>();
                catalog.SetupGet(c => c.DtmDeviceTypes).Returns(deviceTypes);
                catalog.SetupGet(c => c.DtmDeviceTypesRoot).Returns(deviceTypes);
                var container = new Mock<IFdtContainer>();
                container.SetupGet(c => c.Host).Returns(host);
                container.SetupGet(c => c.ActiveDtmCatalog).Returns(catalog.Object);
                container.Setup(c => c.CreateProject(It.IsAny<string>())).Returns((string name) =>
                {
                    var project = new FakeProject(host, name);
                    this.Projects.Add(project);
                    return project.Project;
                });
                this.FdtContainer = container.Object;
            }

            public IFdtContainer FdtContainer { get; }

            public List<FakeProject> Projects { get; } = new List<FakeProject>();
        }

        private sealed class Unit : ICommunicationUnit
        {
            public Unit(string commDtmName)
            {
                this.CommDtmName = commDtmName;
            }

            public string CommDtmName { get; }
        }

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
