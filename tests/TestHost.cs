/*
 * Builds a mocked container host rooted in a fresh folder under the temp path. It has a real
 * project manager and a context factory whose setups create the concrete record and table classes
 * for each project data set row or table. Tests read the mock, its UI host and the folder through
 * the properties. Text reads the module's resource strings, which tests use to compare result
 * state texts. Dispose deletes the folder and everything written into it.
 */
using System;
using System.IO;
using System.Resources;
using LANLAVAN.BRAMENO.Fdt.DefaultContext;
using LANLAVAN.BRAMENO.Fdt.DefaultHost;
using LANLAVAN.BRAMENO.UI;
using Moq;

namespace LANLAVAN.BRAMENO.Fdt.Tests
{
    /// <summary>
    /// A container host for the storage tests: the manufacturer is an absolute temp folder, so the
    /// configuration folder (manufacturer/application/...) lies in it; the context factory makes the
    /// first commit's records.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        public TestHost()
        {
            // A new GUID in the name gives each host its own folder, so tests do not see each
            // other's files.
            this.Folder = Path.Combine(Path.GetTempPath(), "fdt-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
            this.Mock = new Mock<IFdtContainerHost>();
            this.UserInterface = new Mock<IUIHost>();
            this.Mock.SetupGet(h => h.Manufacturer).Returns(this.Folder);
            this.Mock.SetupGet(h => h.ApplicationName).Returns("App");
            this.Mock.SetupGet(h => h.UserInterface).Returns(this.UserInterface.Object);
            // The wrapper factory is a bare loose mock, so its members return default values.
            this.Mock.SetupGet(h => h.WrapperFactory).Returns(new Mock<IFdtContainerWrapperFactory>().Object);

            IFdtContainerHost host = this.Mock.Object;
            // The project manager is built from the mock object before its getter is set up, and
            // that getter then returns this same instance.
            this.ProjectManager = new FdtProjectManager(host);
            this.Mock.SetupGet(h => h.FdtProjectManager).Returns(this.ProjectManager);

            var factory = new Mock<IFdtContainerContextFactory>();
            // Each setup passes the row or table it receives, together with the host, into a new
            // record or table object, so every call yields a fresh wrapper.
            factory.Setup(f => f.CreateProjectRecord(It.IsAny<FdtProjectDataSet.ProjectRow>())).Returns((FdtProjectDataSet.ProjectRow r) => new ProjectRecord2(host, r));
            factory.Setup(f => f.CreateDtmTable(It.IsAny<FdtProjectDataSet.DtmDataTable>())).Returns((FdtProjectDataSet.DtmDataTable t) => new DtmTable2(host, t));
            factory.Setup(f => f.CreateDtmRecord(It.IsAny<FdtProjectDataSet.DtmRow>())).Returns((FdtProjectDataSet.DtmRow r) => new DtmRecord2(host, r));
            factory.Setup(f => f.CreateDtmInstanceData(It.IsAny<FdtProjectDataSet.DtmInstanceDataRow>())).Returns((FdtProjectDataSet.DtmInstanceDataRow r) => new DtmInstanceData(host, r));
            factory.Setup(f => f.CreateDtmInstanceDataRecord(It.IsAny<FdtProjectDataSet.DtmInstanceDataRecordRow>())).Returns((FdtProjectDataSet.DtmInstanceDataRecordRow r) => new DtmInstanceDataRecord(host, r));
            factory.Setup(f => f.CreateTopologyTable(It.IsAny<FdtProjectDataSet.TopologyDataTable>())).Returns((FdtProjectDataSet.TopologyDataTable t) => new TopologyTable2(host, t));
            factory.Setup(f => f.CreateTopologyRecord(It.IsAny<FdtProjectDataSet.TopologyRow>())).Returns((FdtProjectDataSet.TopologyRow r) => new TopologyRecord2(host, r));
            this.Mock.SetupGet(h => h.ContextFactory).Returns(factory.Object);
        }

        /// <summary>Gets a text of the module.</summary>
        public static string Text(string name) =>
            new ResourceManager("LANLAVAN.BRAMENO.Fdt.Properties.Resources", typeof(FdtException).Assembly).GetString(name);

        public string Folder { get; }

        public IFdtContainerHost Host => this.Mock.Object;

        public Mock<IFdtContainerHost> Mock { get; }

        public FdtProjectManager ProjectManager { get; }

        public Mock<IUIHost> UserInterface { get; }

        /// <summary>Gets the configuration folder of the container (common, version independent).</summary>
        public string FdtFolder => Path.Combine(this.Folder, "App", "FDT");

        public void Dispose()
        {
            // The existence check lets Dispose run again, or after the folder is gone, without
            // throwing.
            if (Directory.Exists(this.Folder))
            {
                Directory.Delete(this.Folder, true);
            }
        }
    }
}
