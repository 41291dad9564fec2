using System.Collections.Generic;
using System.Collections.ObjectModel;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Fdt.AutoConnect;
using LANLAVAN.BRAMENO.UI;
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
                using (var wizard = Run(host))
                {
                    Assert.Equal(AsyncOperationStatus.Completed, wizard.Status);
                    Assert.Null(wizard.ErrorInformation);
                    Assert.Equal(ConnectionWizardState.CheckedForCommunicationDtmConfiguration, wizard.ConnectionDocument.State);
                    var project = (FakeProject)wizard.ConnectionDocument.FdtProject;
                    Assert.Equal(36, project.ProjectName.Length);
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
            using (var wizard = Run(host))
            {
                Assert.Equal(AsyncOperationStatus.Canceled, wizard.Status);
                Assert.Equal(ConnectionWizardState.Canceled, wizard.ConnectionDocument.State);
                Assert.Empty(((FakeProject)wizard.ConnectionDocument.FdtProject).CommDtms);
            }
        }

        [Fact]
        public void WizardFailsWhenTheUnitsCommDtmIsNotInstalled()
        {
            using (var host = new FakeFdtHost { UnitToSelect = new Unit("Missing Comm") })
            using (var wizard = Run(host))
            {
                FakeFdtHost.WaitUntil(() => wizard.ErrorInformation != null);
                Assert.Equal(AsyncOperationStatus.Failed, wizard.Status);
                Assert.IsType<FdtException>(wizard.ErrorInformation);
                Assert.Equal(string.Format(Properties.Resources.CommunicatonDtm_NotFoundInDtmCatalogPleaseInstallIt, "Missing Comm"), wizard.ErrorInformation.Message);
            }
        }

        private static ConnectionWizard Run(FakeFdtHost host)
        {
            var units = host.UnitToSelect == null ? new List<ICommunicationUnit>() : new List<ICommunicationUnit> { host.UnitToSelect };
            var wizard = new ConnectionWizard(new Container(host), new ReadOnlyCollection<ICommunicationUnit>(units));
            wizard.Start();
            FakeFdtHost.WaitUntil(() => wizard.Status != AsyncOperationStatus.Running);
            return wizard;
        }

        private sealed class Container : IFdtContainer, IDtmCatalog
        {
            private readonly ReadOnlyCollection<IDtmDeviceTypeInfo> deviceTypes =
                new ReadOnlyCollection<IDtmDeviceTypeInfo>(new IDtmDeviceTypeInfo[] { new FakeDeviceType("HART Comm", "1.0") });

            public Container(IFdtContainerHost host)
            {
                this.Host = host;
            }

            public IFdtContainerHost Host { get; }

            public IDtmCatalog ActiveDtmCatalog => this;

            public ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypes => this.deviceTypes;

            public ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypesRoot => this.deviceTypes;

            public IFdtProject CreateProject(string projectName) => new FakeProject(this.Host, projectName);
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
