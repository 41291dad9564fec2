// Part of the stand-in for the FDT container runtime: the proxy of an open DTM (IDTMProxy with its
// base, function and online parts). The simulated DTM's data are the list item's tag, bus address and
// parameter values; online operations reach the device at the DTM's address on its parent's bus in
// the plant file; windows and dialogs go through the context's EnvironmentGui.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Xml.Linq;
    using global::Fdt.Dtm;
    using global::Fdt.Dtm.Functions;
    using global::Fdt.Dtm.Reporting;
    using OEMFDTContainer.Runtime.Callbacks;
    using OEMFDTContainer.Runtime.Exceptions;

    /// <summary>
    /// An open DTM of the runtime stand-in.
    /// </summary>
    internal class RuntimeDtmProxy : IDTMProxy, IDTMProxyBase, IProxyBaseFunctions, IProxyBaseOnline, IEnvironmentWindowCallback
    {
        /// <summary>The id of the report of the DTM's data.</summary>
        public const int DataReportId = 1;

        /// <summary>The id of the report of the DTM's device type.</summary>
        public const int DeviceTypeReportId = 2;

        private readonly List<ICommChannelProxy> commChannels;

        private FunctionInfo functions;

        public RuntimeDtmProxy(RuntimeDtmListItem item)
        {
            this.Item = item;
            this.commChannels = item.Project.RuntimeFrame.Plant.Buses
                .Where(bus => bus.DtmTypeId == item.DtmType.Id)
                .Select(bus => item.DtmType.IsFdt2 ? new RuntimeCommChannelProxy(this, bus) : new RuntimeFdt12xCommChannelProxy(this, bus))
                .Cast<ICommChannelProxy>()
                .ToList();
        }

        public RuntimeDtmListItem Item { get; private set; }

        public bool IsDisposed { get; private set; }

        public DTMProxyEvents Events { get; } = new DTMProxyEvents();

        public DTMStateEnum DTMState { get; private set; } = DTMStateEnum.DTMState_Idle;

        public FDTVersion FdtVersion
        {
            get { return new FDTVersion(this.Item.DtmType.FdtVersion); }
        }

        public bool HasBlocks
        {
            get { return false; }
        }

        public bool HasCommChannels
        {
            get { return this.commChannels.Count > 0; }
        }

        public bool HasModules
        {
            get { return false; }
        }

        public IList<ICommChannelProxy> CommChannels
        {
            get { return this.commChannels; }
        }

        public IList<IDTMProxy> Blocks
        {
            get { return new List<IDTMProxy>(); }
        }

        public IList<IModuleProxy> Modules
        {
            get { return new List<IModuleProxy>(); }
        }

        public string DTMID
        {
            get { return this.Item.DTMID; }
        }

        public int DTMProcessID
        {
            get { return Process.GetCurrentProcess().Id; }
        }

        public bool IsBusy { get; private set; }

        public bool IsGUIOpened { get; private set; }

        public string TAG
        {
            get
            {
                return this.Item.TAG;
            }

            set
            {
                this.Item.TAG = value ?? string.Empty;
                this.Item.SaveAttributes();
                this.Events.OnDTMParameterChanged(this, this.DTMID);
            }
        }

        public ReportInfo AvailableReports
        {
            get
            {
                return new ReportInfo
                {
                    AvailableReports = new List<ReportItem>
                    {
                        new ExecutableReport { ReportId = DataReportId, Label = "Device data", Description = "Tag, address and parameters of " + this.Item.DtmType.Name },
                        new ExecutableReport { ReportId = DeviceTypeReportId, Label = "Device type", Description = "Vendor, version and identification of " + this.Item.DtmType.Name },
                    },
                };
            }
        }

        public string DefaultFunctionId
        {
            get { return "1"; }
        }

        /// <summary>
        /// Gets the DTM's functions: online parameterization and diagnosis, a service group with an
        /// identification function, and the device manual as a document.
        /// </summary>
        public FunctionInfo DTMFunctions
        {
            get { return this.functions ?? (this.functions = this.CreateFunctions()); }
        }

        public bool HideIdentificationAreaOnUiFunctions { get; set; }

        public bool IsOnline { get; private set; }

        public bool SupportsHardwareScan
        {
            get { return this.HasCommChannels; }
        }

        private RuntimeFrame RuntimeFrame
        {
            get { return this.Item.Project.RuntimeFrame; }
        }

        private IEnvironmentGui EnvironmentGui
        {
            get { return this.RuntimeFrame.Context.Environment.EnvironmentGui; }
        }

        public ICustomBusAddress GetCustomBusAddress(Guid protocolId)
        {
            return string.IsNullOrEmpty(this.Item.BusAddress) ? null : new RuntimeCustomBusAddress(this.Item.BusAddress);
        }

        /// <summary>
        /// Gives each child without an address the address at which a scan of its channel finds a device of
        /// its type that no sibling holds, else the lowest address not used on the channel.
        /// </summary>
        public void SetChildBusAddresses(string[] childIds)
        {
            RuntimeTopology topology = this.Item.Project.RuntimeTopology;
            foreach (string childId in childIds)
            {
                RuntimeDtmListItem child = this.Item.Project.RuntimeDtms.Find(childId);
                RuntimeTopologyNode node = topology.Find(childId);
                if (child == null || node == null || !string.IsNullOrEmpty(child.BusAddress))
                {
                    continue;
                }

                string channelId = node.GetCommChannelID(this.DTMID);
                List<string> used = topology.Children(this.DTMID)
                    .Where(sibling => sibling.GetCommChannelID(this.DTMID) == channelId && sibling.NodeID != childId)
                    .Select(sibling => this.Item.Project.RuntimeDtms.Find(sibling.NodeID))
                    .Where(sibling => sibling != null)
                    .Select(sibling => sibling.BusAddress)
                    .ToList();
                RuntimeCommChannelProxy channel = this.commChannels.OfType<RuntimeCommChannelProxy>().FirstOrDefault(candidate => candidate.ChannelID == channelId);
                PlantDevice device = channel == null ? null : channel.Bus.Devices
                    .FirstOrDefault(candidate => !used.Any(usedAddress => PlantDevice.SameAddress(usedAddress, candidate.Address)) && channel.IsOfType(candidate, child.DtmType));
                int address = 0;
                while (used.Any(usedAddress => PlantDevice.SameAddress(usedAddress, address.ToString(System.Globalization.CultureInfo.InvariantCulture))))
                {
                    address++;
                }

                child.BusAddress = device != null ? device.Address : address.ToString(System.Globalization.CultureInfo.InvariantCulture);
                child.SaveAttributes();
            }
        }

        public void Save()
        {
            this.Item.SaveData();
            this.Events.OnDTMInstanceDataListChanged(this, this.DTMID);
        }

        public void CloseAllGUIs()
        {
            this.IsGUIOpened = false;
        }

        public void ExecuteCommandFunction(CommandFunction commandFunction, FdtList<FunctionArgument> functionParameters)
        {
            this.ExecuteFunction(this.FindFunction(this.DTMFunctions.FunctionItems, commandFunction.FunctionId) ?? new ExecutableFunction { FunctionId = commandFunction.FunctionId, Label = commandFunction.Label });
        }

        /// <summary>
        /// Runs a function: the identification function shows the device's identification in a
        /// message; the others open a DTM window through the environment.
        /// </summary>
        public void ExecuteFunction(FunctionItem functionItem)
        {
            ExecutableFunction function = functionItem as ExecutableFunction;
            if (function == null)
            {
                throw new RuntimeFrameException("The function " + (functionItem == null ? null : functionItem.Label) + " cannot be executed.");
            }

            if (function.FunctionId == 3)
            {
                PlantDevice device = this.FindDevice();
                string text = device == null
                    ? "No device answers at address " + this.Item.BusAddress + "."
                    : string.Join("\\n", new[] { "Tag: " + device.Tag, "Serial number: " + device.SerialNumber }.Concat(device.Ident.Select(pair => pair.Key + ": " + pair.Value)));
                this.EnvironmentGui.ShowDialog(this.DTMID, text, function.Label, DTMDialog.MessageButtonsEnum.OK, DTMDialog.MessageTypeEnum.NoIcon, DTMDialog.DefaultMessageButtonsEnum.FirstButton, null, null);
                return;
            }

            this.EnvironmentGui.OpenWindow(this.DTMID, function.Label, function.FunctionId.ToString(System.Globalization.CultureInfo.InvariantCulture), function.FunctionId == 1, false, false, true, this);
            this.IsGUIOpened = true;
        }

        /// <summary>Writes a report's XML into the folder and returns the file's path.</summary>
        public string GetReport(int reportId, Uri directoryPath)
        {
            XElement report = this.ReportXml(reportId);
            string path = this.ReportPath(reportId, directoryPath);
            report.Save(path);
            return path;
        }

        public bool OpenGUI(bool modal)
        {
            if (modal)
            {
                this.EnvironmentGui.OpenDialog(this.DTMID, this.Item.DtmType.Name, false, true, this);
            }
            else
            {
                this.EnvironmentGui.OpenWindow(this.DTMID, this.Item.DtmType.Name, this.DefaultFunctionId, true, false, false, true, this);
            }

            this.IsGUIOpened = true;
            return true;
        }

        public bool OpenGUI(global::Fdt.Dtm.Functions.ApplicationId applicationId)
        {
            return this.OpenGUI(applicationId, false);
        }

        public bool OpenGUI(global::Fdt.Dtm.Functions.ApplicationId applicationId, bool modal)
        {
            return this.OpenGUI(modal);
        }

        public bool CancelOperation()
        {
            return !this.IsBusy;
        }

        /// <summary>Reads the device's tag and parameter values into the DTM's data; the result comes with DTMUploadFinished.</summary>
        public void UploadParameters()
        {
            this.RunDeviceOperation(
                device =>
                {
                    this.Item.TAG = device.Tag;
                    this.Item.Parameters.Clear();
                    foreach (KeyValuePair<string, string> parameter in device.Parameters)
                    {
                        this.Item.Parameters[parameter.Key] = parameter.Value;
                    }

                    this.Item.SaveAttributes();
                    this.Events.OnDTMParameterChanged(this, this.DTMID);
                    return DTMStateEnum.DTMState_DataUploaded;
                },
                success => this.Events.OnDTMUploadFinished(this, this.DTMID, success));
        }

        /// <summary>Writes the DTM's tag and parameter values to the simulated device; the result comes with DTMDownloadFinished.</summary>
        public void DownloadParameters()
        {
            this.RunDeviceOperation(
                device =>
                {
                    device.Tag = this.Item.TAG;
                    foreach (KeyValuePair<string, string> parameter in this.Item.Parameters)
                    {
                        device.Parameters[parameter.Key] = parameter.Value;
                    }

                    return DTMStateEnum.DTMState_OnlineDone;
                },
                success => this.Events.OnDTMDownloadFinished(this, this.DTMID, success));
        }

        public void GoOffline(bool force)
        {
            if (this.IsBusy && !force)
            {
                throw new RuntimeFrameException("The DTM is busy.");
            }

            if (this.IsOnline)
            {
                this.IsOnline = false;
                this.Item.IsOnline = false;
                this.SetState(DTMStateEnum.DTMState_Idle, null);
            }
        }

        public void GoOnline(ConnectMode connectMode)
        {
            this.GoOnline(connectMode, null);
        }

        /// <summary>Connects: a communication DTM always, others only when a device answers at their address.</summary>
        public void GoOnline(ConnectMode connectMode, string parentNodeId)
        {
            if (this.IsOnline)
            {
                return;
            }

            this.SetState(DTMStateEnum.DTMState_OnlineActive, null);
            if (this.Item.DtmType.Category != DtmCategory.Comm && this.FindDevice(parentNodeId) == null)
            {
                this.SetState(DTMStateEnum.DTMState_OnlineError, new CommunicationError { Description = "No device answers at address " + this.Item.BusAddress + "." });
                this.SetState(DTMStateEnum.DTMState_Idle, null);
                return;
            }

            this.IsOnline = true;
            this.Item.IsOnline = true;
            this.SetState(DTMStateEnum.DTMState_OnlineDone, null);
        }

        public void Dispose()
        {
            if (!this.IsDisposed)
            {
                this.GoOffline(true);
                this.IsDisposed = true;
            }
        }

        /// <summary>Returns the device at the DTM's address on its parent's bus, or null.</summary>
        public PlantDevice FindDevice(string parentId = null)
        {
            RuntimeTopologyNode node = this.Item.Project.RuntimeTopology.Find(this.DTMID);
            if (node == null || node.Parents.Count == 0)
            {
                return null;
            }

            string parent = parentId != null && node.Parents.ContainsKey(parentId) ? parentId : node.Parents.Keys.First();
            RuntimeDtmListItem parentItem = this.Item.Project.RuntimeDtms.Find(parent);
            PlantBus bus = parentItem == null ? null : this.RuntimeFrame.Plant.FindBus(parentItem.DtmType.Id, node.Parents[parent]);
            return bus == null ? null : bus.FindDevice(this.Item.BusAddress);
        }

        /// <summary>
        /// Returns a report as report XML: its DocumentVariables (tag, device type, address) and the
        /// parameter values (data report) or the device type's vendor, version and identifications.
        /// </summary>
        public XElement ReportXml(int reportId)
        {
            XElement variables = new XElement(
                "DocumentVariables",
                new XAttribute("Tag", this.Item.TAG ?? string.Empty),
                new XAttribute("DeviceType", this.Item.DtmType.Name),
                new XAttribute("Address", this.Item.BusAddress ?? string.Empty));
            switch (reportId)
            {
                case DataReportId:
                    return new XElement("DtmReport", variables, this.Item.Parameters.OrderBy(pair => pair.Key).Select(pair => new XElement("Parameter", new XAttribute("Name", pair.Key), new XAttribute("Value", pair.Value ?? string.Empty))));
                case DeviceTypeReportId:
                    return new XElement("DtmReport", variables, new XElement("Vendor", this.Item.DtmType.Vendor), new XElement("Version", this.Item.DtmType.Version), this.Item.DtmType.Identifications);
                default:
                    throw new RuntimeFrameException("The DTM has no report " + reportId + ".");
            }
        }

        /// <summary>Returns the path of a report's file in a folder.</summary>
        protected string ReportPath(int reportId, Uri directoryPath)
        {
            return Path.Combine(directoryPath.LocalPath, "Report" + reportId + "_" + this.DTMID + ".xml");
        }

        private void SetState(DTMStateEnum state, CommunicationError error)
        {
            this.DTMState = state;
            this.Events.OnDTMStateChanged(this, this.DTMID, state, error);
        }

        /// <summary>
        /// Runs an upload or download against the device: fails at once when offline; otherwise the
        /// device is reached and the finished callback runs on a worker thread, as the runtime reports
        /// the end of a DTM's operation later.
        /// </summary>
        private void RunDeviceOperation(Func<PlantDevice, DTMStateEnum> operation, Action<bool> finished)
        {
            if (!this.IsOnline)
            {
                throw new RuntimeFrameException("The DTM is not online.");
            }

            this.IsBusy = true;
            this.Events.OnDTMProgress(this, this.DTMID, 0, this.Item.DtmType.Name, true);
            this.SetState(DTMStateEnum.DTMState_OnlineActive, null);
            PlantDevice device = this.FindDevice();
            bool success = device != null;
            if (success)
            {
                this.SetState(operation(device), null);
            }
            else
            {
                this.SetState(DTMStateEnum.DTMState_OnlineError, new CommunicationError { Description = "No device answers at address " + this.Item.BusAddress + "." });
            }

            ThreadPool.QueueUserWorkItem(state =>
            {
                this.IsBusy = false;
                this.Events.OnDTMProgress(this, this.DTMID, 100, this.Item.DtmType.Name, false);
                finished(success);
            });
        }

        private FunctionInfo CreateFunctions()
        {
            string manual = Path.Combine(Path.GetTempPath(), "Manual_" + this.Item.DtmType.Id + ".html");
            File.WriteAllText(manual, "<html><body><h1>" + WebUtility.HtmlEncode(this.Item.DtmType.Name) + "</h1><p>" + WebUtility.HtmlEncode(this.Item.DtmType.Vendor) + "</p></body></html>");
            return new FunctionInfo
            {
                FunctionItems = new List<FunctionItem>
                {
                    new ExecutableFunction { FunctionId = 1, Label = "Online parameterization", Descriptor = "Shows and changes the device's parameters", Enabled = true },
                    new ExecutableFunction { FunctionId = 2, Label = "Diagnosis", Descriptor = "Shows the device's diagnosis", Enabled = true },
                    new FunctionGroup
                    {
                        Label = "Service",
                        Descriptor = "Service functions",
                        Enabled = true,
                        FunctionItems = new List<FunctionItem> { new ExecutableFunction { FunctionId = 3, Label = "Identification", Descriptor = "Shows the identification of the device", Enabled = true } },
                    },
                    new DocumentFunction { Label = "Manual", Descriptor = "The device manual", Enabled = true, Document = new DocumentReference { PathOrUrl = new Uri(manual) } },
                },
            };
        }

        private ExecutableFunction FindFunction(IEnumerable<FunctionItem> items, int functionId)
        {
            foreach (FunctionItem item in items ?? new FunctionItem[0])
            {
                ExecutableFunction function = item as ExecutableFunction;
                if (function != null && function.FunctionId == functionId)
                {
                    return function;
                }

                FunctionGroup group = item as FunctionGroup;
                ExecutableFunction found = group == null ? null : this.FindFunction(group.FunctionItems, functionId);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
