using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using global::Fdt.Dtm.Reporting;
using LANLAVAN.BRAMENO.UI;
using Moq;

namespace LANLAVAN.BRAMENO.Fdt.Tests
{
    /// <summary>
    /// A host whose user interface and FDT user interface answer as told; its configuration folder
    /// lies in a new temp folder (a rooted manufacturer name replaces the base folder).
    /// </summary>
    internal sealed class FakeFdtHost : IDisposable
    {
        public FakeFdtHost()
        {
            this.Manufacturer = Path.Combine(Path.GetTempPath(), "fdt-test-" + Guid.NewGuid().ToString("N"));

            var ui = new Mock<IUIHost>();
            ui.Setup(u => u.DisplayMessage(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<MessageButton>(), It.IsAny<MessageType>(), It.IsAny<DefaultMessageButton>()))
                .Returns((string message, string caption, MessageButton b, MessageType t, DefaultMessageButton d) => throw new InvalidOperationException(message));
            ui.Setup(u => u.SelectSingleCommunicationUnit(It.IsAny<string>(), It.IsAny<ReadOnlyCollection<ICommunicationUnit>>(), It.IsAny<MessageButton>(), It.IsAny<DefaultMessageButton>()))
                .Returns(() => new SelectSingleCommunicationUnitResult(this.Answer, this.UnitToSelect));
            ui.Setup(u => u.WaitWhileTrueAndDoEvents(It.IsAny<Func<bool>>(), It.IsAny<TimeSpan>()))
                .Returns((Func<bool> condition, TimeSpan timeout) => SpinWait.SpinUntil(() => !condition(), timeout));

            var fdtUi = new Mock<IFdtUIHost>();
            fdtUi.Setup(u => u.SelectSingleDtmDeviceType(It.IsAny<string>(), It.IsAny<ReadOnlyCollection<IDtmDeviceTypeInfo>>(), It.IsAny<MessageButton>(), It.IsAny<DefaultMessageButton>()))
                .Returns(() => new SelectSingleDtmDeviceTypeResult(this.Answer, this.DeviceTypeToSelect));
            fdtUi.Setup(u => u.SelectReports(It.IsAny<string>(), It.IsAny<IPrintNode>(), It.IsAny<ReadOnlyCollection<ReportItem>>(), It.IsAny<ReadOnlyCollection<ReportItem>>(), It.IsAny<MessageButton>(), It.IsAny<DefaultMessageButton>()))
                .Returns((string t, IPrintNode n, ReadOnlyCollection<ReportItem> all, ReadOnlyCollection<ReportItem> preselected, MessageButton b, DefaultMessageButton d) => new SelectMultipleReportsResult(this.Answer, preselected));
            fdtUi.Setup(u => u.LockApplication(It.IsAny<string>())).Returns(Guid.NewGuid);
            fdtUi.Setup(u => u.ProcessPrintOutput(It.IsAny<string>())).Callback((string html) =>
            {
                lock (this.PrintOutputs)
                {
                    this.PrintOutputs.Add(html);
                }
            });

            var host = new Mock<IFdtContainerHost>();
            host.SetupGet(h => h.ApplicationName).Returns("App");
            host.SetupGet(h => h.Manufacturer).Returns(this.Manufacturer);
            host.SetupGet(h => h.UserInterface).Returns(ui.Object);
            host.SetupGet(h => h.FdtUserInterface).Returns(fdtUi.Object);
            this.Host = host.Object;
        }

        public IFdtContainerHost Host { get; }

        public string Manufacturer { get; }

        public ResultMessage Answer { get; set; } = ResultMessage.OK;

        public ICommunicationUnit UnitToSelect { get; set; }

        public IDtmDeviceTypeInfo DeviceTypeToSelect { get; set; }

        public List<string> PrintOutputs { get; } = new List<string>();

        public static void WaitUntil(Func<bool> condition)
        {
            Xunit.Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(30)), "timed out");
        }

        public static IDtmDeviceTypeInfo DeviceType(string name, string version)
        {
            var type = new Mock<IDtmDeviceTypeInfo>();
            type.SetupGet(t => t.Name).Returns(name);
            type.SetupGet(t => t.Version).Returns(version);
            type.SetupGet(t => t.FdtVersion).Returns(new Version(2, 0));
            type.SetupGet(t => t.ClassificationsAsString).Returns(string.Empty);
            return type.Object;
        }

        public void Dispose()
        {
            if (Directory.Exists(this.Manufacturer))
            {
                Directory.Delete(this.Manufacturer, true);
            }
        }
    }

    /// <summary>
    /// A project whose Host PC keeps the communication DTM nodes added to it.
    /// </summary>
    internal sealed class FakeProject
    {
        public FakeProject(IFdtContainerHost host, string name)
        {
            var hostPc = new Mock<IFdtNetworkTopologyNodeHostPC>();
            hostPc.Setup(h => h.AddCommDtm(It.IsAny<IDtmDeviceTypeInfo>())).Returns((IDtmDeviceTypeInfo type) =>
            {
                var node = new FakeNode(host, "Comm" + this.CommDtms.Count, type);
                this.CommDtms.Add(node);
                return node.Node;
            });
            var topology = new Mock<IFdtNetworkTopology>();
            topology.SetupGet(t => t.HostPC).Returns(hostPc.Object);
            var project = new Mock<IFdtProject>();
            project.SetupGet(p => p.Host).Returns(host);
            project.SetupGet(p => p.ProjectName).Returns(name);
            project.SetupGet(p => p.NetworkTopology).Returns(topology.Object);
            this.Project = project.Object;
        }

        public IFdtProject Project { get; }

        public List<FakeNode> CommDtms { get; } = new List<FakeNode>();
    }

    /// <summary>
    /// A communication DTM node whose DTM writes the reports set here.
    /// </summary>
    internal sealed class FakeNode
    {
        public FakeNode(IFdtContainerHost host, string tag, IDtmDeviceTypeInfo deviceType = null)
        {
            this.AssignedDtmDeviceType = deviceType;
            var proxy = new Mock<IDtmProxy>();
            proxy.SetupGet(p => p.AvailableReports).Returns(() => this.AvailableReports);
            var node = new Mock<IFdtNetworkTopologyNodeDtmComm>();
            node.SetupGet(n => n.Host).Returns(host);
            node.SetupGet(n => n.Name).Returns("Device " + tag);
            node.SetupGet(n => n.CommunicationPath).Returns("Host PC/" + tag);
            node.SetupGet(n => n.Tag).Returns(tag);
            node.SetupGet(n => n.BusAddress).Returns("3");
            node.SetupGet(n => n.SerialNumber).Returns("12345");
            node.SetupGet(n => n.AssignedDtmDeviceType).Returns(deviceType);
            node.SetupGet(n => n.DtmProxy).Returns(proxy.Object);
            node.Setup(n => n.GetReport(It.IsAny<int>(), It.IsAny<Uri>())).Returns((int id, Uri folder) => this.WriteReport(id, folder));
            node.Setup(n => n.GetReport(It.IsAny<int>(), It.IsAny<Uri>(), It.IsAny<string>())).Returns((int id, Uri folder, string styleSheet) => this.WriteReport(id, folder));
            this.Node = node.Object;
        }

        public IFdtNetworkTopologyNodeDtmComm Node { get; }

        public IDtmDeviceTypeInfo AssignedDtmDeviceType { get; }

        public ReportInfo AvailableReports { get; set; }

        /// <summary>
        /// Gets the report XML the DTM writes, by report id.
        /// </summary>
        public Dictionary<int, string> Reports { get; } = new Dictionary<int, string>();

        private string WriteReport(int reportId, Uri directoryPath)
        {
            File.WriteAllText(Path.Combine(directoryPath.LocalPath, "report" + reportId + ".xml"), this.Reports[reportId]);
            return string.Empty;
        }
    }
}
