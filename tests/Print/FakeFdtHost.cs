using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml.XPath;
using global::Fdt.Dtm.Reporting;
using LANLAVAN.BRAMENO.UI;

namespace LANLAVAN.BRAMENO.Fdt.Tests
{
    /// <summary>
    /// Host, user interface and FDT user interface in one, answering as told; its configuration
    /// folder lies in a new temp folder (a rooted manufacturer name replaces the base folder).
    /// </summary>
    internal sealed class FakeFdtHost : IFdtContainerHost, IUIHost, IFdtUIHost, IDisposable
    {
        public FakeFdtHost()
        {
            UseResourceNamesWhenNoResources();
            this.Manufacturer = Path.Combine(Path.GetTempPath(), "fdt-test-" + Guid.NewGuid().ToString("N"));
        }

        public string ApplicationName => "App";

        public string Manufacturer { get; }

        public ITaskHandler TaskHandler => null;

        public IUIHost UserInterface => this;

        public IFdtUIHost FdtUserInterface => this;

        public IOemCallback OemCallback => null;

        public ResultMessage Answer { get; set; } = ResultMessage.OK;

        public ICommunicationUnit UnitToSelect { get; set; }

        public IDtmDeviceTypeInfo DeviceTypeToSelect { get; set; }

        public List<string> PrintOutputs { get; } = new List<string>();

        /// <summary>
        /// Until Properties/Resources.resx is embedded, texts read through Properties.Resources
        /// throw; then each resource name stands for its text.
        /// </summary>
        public static void UseResourceNamesWhenNoResources()
        {
            Assembly assembly = typeof(Properties.Resources).Assembly;
            if (assembly.GetManifestResourceInfo("LANLAVAN.BRAMENO.Fdt.Properties.Resources.resources") == null)
            {
                typeof(Properties.Resources).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static)
                    .SetValue(null, new NameResourceManager());
            }
        }

        public static void WaitUntil(Func<bool> condition)
        {
            Xunit.Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(30)), "timed out");
        }

        public ResultMessage DisplayMessage(string message, string caption, MessageButton buttons, MessageType messageType, DefaultMessageButton defaultButton)
        {
            throw new InvalidOperationException(message);
        }

        public SelectSingleCommunicationUnitResult SelectSingleCommunicationUnit(string title, ReadOnlyCollection<ICommunicationUnit> communicationUnits, MessageButton buttons, DefaultMessageButton defaultButton)
        {
            return new SelectSingleCommunicationUnitResult(this.Answer, this.UnitToSelect);
        }

        public bool WaitWhileTrueAndDoEvents(Func<bool> condition, TimeSpan timeout)
        {
            return SpinWait.SpinUntil(() => !condition(), timeout);
        }

        public SelectSingleDtmDeviceTypeResult SelectSingleDtmDeviceType(string title, ReadOnlyCollection<IDtmDeviceTypeInfo> dtmDeviceTypes, MessageButton buttons, DefaultMessageButton defaultButton = DefaultMessageButton.Default)
        {
            return new SelectSingleDtmDeviceTypeResult(this.Answer, this.DeviceTypeToSelect);
        }

        public SelectMultipleReportsResult SelectReports(string title, IPrintNode printNode, ReadOnlyCollection<ReportItem> allReports, ReadOnlyCollection<ReportItem> preselectedReports, MessageButton buttons, DefaultMessageButton defaultButton)
        {
            return new SelectMultipleReportsResult(this.Answer, preselectedReports);
        }

        public Guid LockApplication(string message) => Guid.NewGuid();

        public void UnlockApplication(Guid lockId)
        {
        }

        public void ProcessPrintOutput(string html)
        {
            lock (this.PrintOutputs)
            {
                this.PrintOutputs.Add(html);
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(this.Manufacturer))
            {
                Directory.Delete(this.Manufacturer, true);
            }
        }

        private sealed class NameResourceManager : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture) => name;
        }
    }

    /// <summary>
    /// A project, its topology, a DTM node, its proxy and device type in one small set of fakes.
    /// </summary>
    internal sealed class FakeProject : IFdtProject, IFdtNetworkTopology, IFdtNetworkTopologyNodeHostPC
    {
        public FakeProject(IFdtContainerHost host, string name)
        {
            this.Host = host;
            this.ProjectName = name;
        }

        public IFdtContainerHost Host { get; }

        public string ProjectName { get; }

        public IFdtNetworkTopology NetworkTopology => this;

        public IFdtNetworkTopologyNodeHostPC HostPC => this;

        public List<FakeNode> CommDtms { get; } = new List<FakeNode>();

        public IFdtNetworkTopologyNodeDtmComm AddCommDtm(IDtmDeviceTypeInfo dtmDeviceType)
        {
            var node = new FakeNode(this.Host, "Comm" + this.CommDtms.Count) { AssignedDtmDeviceType = dtmDeviceType };
            this.CommDtms.Add(node);
            return node;
        }
    }

    internal sealed class FakeNode : IFdtNetworkTopologyNodeDtmComm, IDtmProxy
    {
        public FakeNode(IFdtContainerHost host, string tag)
        {
            this.Host = host;
            this.Tag = tag;
        }

        public IFdtContainerHost Host { get; }

        public string Name => "Device " + this.Tag;

        public string CommunicationPath => "Host PC/" + this.Tag;

        public string Tag { get; }

        public bool IsOnline => false;

        public string BusAddress => "3";

        public string SerialNumber => "12345";

        public IXPathNavigable DtmParameters => null;

        public IDtmDeviceTypeInfo AssignedDtmDeviceType { get; set; }

        public IDtmProxy DtmProxy => this;

        public ReportInfo AvailableReports { get; set; }

        /// <summary>
        /// Gets or sets the report XML the DTM writes, by report id.
        /// </summary>
        public Dictionary<int, string> Reports { get; } = new Dictionary<int, string>();

        public string GetReport(int reportId, Uri directoryPath) => this.GetReport(reportId, directoryPath, null);

        public string GetReport(int reportId, Uri directoryPath, string styleSheet)
        {
            File.WriteAllText(Path.Combine(directoryPath.LocalPath, "report" + reportId + ".xml"), this.Reports[reportId]);
            return string.Empty;
        }
    }

    internal sealed class FakeDeviceType : IDtmDeviceTypeInfo
    {
        public FakeDeviceType(string name, string version)
        {
            this.Name = name;
            this.Version = version;
        }

        public string Name { get; }

        public string Version { get; }

        public IDtmDeviceVendor Vendor => null;

        public Version FdtVersion => new Version(2, 0);

        public IXPathNavigable FdtXml => null;

        public string FdtXmlAsString => null;

        public string ClassificationsAsString => string.Empty;

        public IDtmInfo Dtm => null;
    }
}
