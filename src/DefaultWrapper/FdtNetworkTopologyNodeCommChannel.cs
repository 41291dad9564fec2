/*
 * Wraps a runtime-frame communication channel proxy as a node in the FDT network topology tree.
 * The node lists its child DTM nodes by kind and lets callers add, import or scan DTMs under the
 * channel. Adding a DTM opens a dialog of catalog device types that match the channel's protocols.
 * The chosen type is then created in the runtime-frame project, inserted into the runtime-frame
 * topology under the parent DTM and this channel, and wrapped as a device or gateway child node.
 * If topology insertion yields no node, the project DTM is removed again. InitializeChildren
 * rebuilds the children from the runtime-frame topology, and the node owns the proxy, disposing it
 * on shutdown or Dispose.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using LANLAVAN.BRAMENO.Commands;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.Exceptions;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Scanning;
    using LANLAVAN.BRAMENO.Helpers;
    using LANLAVAN.BRAMENO.Progress;
    using LANLAVAN.BRAMENO.UI;
    using global::Fdt.Dtm;
    using global::Fdt.Frame.ImportExport;
    using Jigfdt.Fdt100;
    using log4net;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Exceptions;
    using Properties = LANLAVAN.BRAMENO.Fdt.Properties;

    /// <summary>
    /// Represents an FDT network topology node communication channel.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FdtNetworkTopologyNodeCommChannel : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeCommChannel
    {
        /// <summary>
        /// Resource base name for every TranslatableString built here. Each one is paired with the
        /// executing assembly's full name so the text is looked up in this assembly's resources.
        /// </summary>
        private const string ResourceBaseName = "LANLAVAN.BRAMENO.Fdt.Properties.Resources";

        /// <summary>
        /// Logger named after the declaring type. It is only written to from AddDtm(), and only
        /// when debug logging is on.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by the constructor and released by CloseChannelProxy, which disposes it and sets it
        /// to null.
        /// </summary>
        private ICommChannelProxy runtimeFrameCommChannelProxy;

        /// <summary>
        /// Initializes a new instance of the FdtNetworkTopologyNodeCommChannel class.
        /// </summary>
        /// <param name="host">Instance of the host container.</param>
        /// <param name="name">Name of the node.</param>
        /// <param name="runtimeFrameCommChannelProxy">Runtime frame communication channel proxy.</param>
        public FdtNetworkTopologyNodeCommChannel(IFdtContainerHost host, string name, ICommChannelProxy runtimeFrameCommChannelProxy) : base(host, name)
        {
            // Registers the add command, bound to the private AddDtm(ICommandItemBase) handler.
            // This runs before the proxy field is assigned, so registering the command must not
            // read the proxy.
            this.FillCommandProvider();
            this.runtimeFrameCommChannelProxy = runtimeFrameCommChannelProxy;
        }

        /// <summary>
        /// Gets the ID of the communication channel.
        /// </summary>
        public string ChannelId
        {
            get
            {
                // This id is passed to the runtime-frame topology when inserting DTMs.
                // InitializeChildren also compares it to decide which topology nodes belong to
                // this channel.
                return this.runtimeFrameCommChannelProxy.ChannelID;
            }
        }

        /// <summary>
        /// Gets the DTMs of the communication channel.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeDtm> ChildDtms
        {
            get
            {
                // Keeps only children implementing the DTM node interface. ToList takes a
                // snapshot, so PrepareForShutdown can remove nodes while looping over the result.
                var dtms = from child in this.Children
                           where child is IFdtNetworkTopologyNodeDtm
                           select child as IFdtNetworkTopologyNodeDtm;

                return dtms.ToList();
            }
        }

        /// <summary>
        /// Gets the DTM device nodes of the communication channel.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeDtmDevice> DeviceDtms
        {
            get
            {
                // Same snapshot filter as ChildDtms, narrowed to device DTM nodes.
                var devices = from child in this.Children
                              where child is IFdtNetworkTopologyNodeDtmDevice
                              select child as IFdtNetworkTopologyNodeDtmDevice;

                return devices.ToList();
            }
        }

        /// <summary>
        /// Gets the DTM of the communication channel.
        /// </summary>
        public IFdtNetworkTopologyNodeDtm Dtm
        {
            get
            {
                // Null when the parent is not a DTM node. DtmNode below returns the same value.
                return this.Parent as IFdtNetworkTopologyNodeDtm;
            }
        }

        /// <summary>
        /// Gets the FDT1.2.x communication channel object.
        /// </summary>
        public IFdtCommunication FdtChannel
        {
            get
            {
                // Only an FDT 1.2.x proxy exposes a channel object. Every other proxy type yields
                // null.
                var fdt12xChannelProxy = this.runtimeFrameCommChannelProxy as IFDT12xCommChannelProxy;
                if (fdt12xChannelProxy != null)
                {
                    return fdt12xChannelProxy.FDTChannel;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the DTM gateway nodes of the communication channel.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeDtmGateway> GatewayDtms
        {
            get
            {
                var gateways = from child in this.Children
                               where child is IFdtNetworkTopologyNodeDtmGateway
                               select child as IFdtNetworkTopologyNodeDtmGateway;

                return gateways.ToList();
            }
        }

        /// <summary>
        /// Gets the RuntimeFrame communication channel proxy.
        /// </summary>
        public ICommChannelProxy RuntimeFrameCommChannelProxy
        {
            get
            {
                return this.runtimeFrameCommChannelProxy;
            }
        }

        /// <summary>
        /// Gets the supported protocols of this communications channel.
        /// </summary>
        public ReadOnlyCollection<global::Fdt.BusCategory> SupportedProtocols
        {
            get
            {
                // Builds a new read-only view over the proxy's protocol list on each call.
                // GetCompatibleDtmDeviceTypes iterates it to query the catalog.
                return new ReadOnlyCollection<global::Fdt.BusCategory>(this.runtimeFrameCommChannelProxy.SupportedProtocols);
            }
        }

        /// <summary>
        /// Gets the progress context of the node.
        /// </summary>
        public object ProgressContext
        {
            get
            {
                // The node itself serves as the progress context, matching the context AddDtm and
                // ImportDtm pass to their ProgressItem.
                return this;
            }
        }

        /// <summary>
        /// Gets the progress title of the node.
        /// </summary>
        public ITranslatableString ProgressTitle
        {
            get
            {
                // Formats the title with the parent DTM's name and this channel's name. Dtm must
                // therefore be non-null when this is read.
                return new TranslatableString("FdtCommChannelNodeProgressFormatDtmName_ChannelName_", ResourceBaseName, Assembly.GetExecutingAssembly().FullName, this.Dtm.Name, this.Name);
            }
        }

        private IFdtNetworkTopologyNodeDtm DtmNode
        {
            get
            {
                return this.Parent as IFdtNetworkTopologyNodeDtm;
            }
        }

        /// <summary>
        /// Adds the selected DTM to the communication channel.
        /// </summary>
        /// <returns>Newly created DTM.</returns>
        public IFdtNetworkTopologyNodeDtm AddDtm()
        {
            try
            {
                // Each flag is true when the matching limit has not been reached, and it is passed
                // on as an include flag. For example, a reached gateway limit gives false here, so
                // gateway types are left out of the dialog list.
                bool gatewayDtmLimitReached = !NetworkTopology.GatewayDtmLimitReached;
                bool deviceDtmLimitReached = !NetworkTopology.DeviceDtmLimitReached;

                NetworkTopology.CheckForGatewayAndDeviceDtmLimit(true);

                // Shows the compatible types sorted by name, with OK/Cancel buttons and OK as the
                // default.
                SelectSingleDtmDeviceTypeResult result = this.Host.FdtUserInterface.SelectSingleDtmDeviceType(
                    Properties.Resources.SelectDtmToAdd,
                    this.GetCompatibleDtmDeviceTypes(gatewayDtmLimitReached, deviceDtmLimitReached),
                    MessageButton.OKCancel,
                    DefaultMessageButton.First);

                // Any result other than OK falls through to return null, which the command handler
                // reports as an unsuccessful result.
                if (result.ResultMessage == ResultMessage.Ok)
                {
                    return this.AddDtm(result.SelectedItem);
                }

            }
            catch (Exception e)
            {
                // Catches every exception, including the FdtException thrown by the overload, logs
                // it at debug level and wraps it again as FailedToAddDtm.
                if (Logger.IsDebugEnabled)
                {
                    string errorMessage = ExceptionHelper.BuildExceptionMessage(Properties.Resources.FailedToAddDtm, e);
                    Logger.Debug(errorMessage);
                }

                throw new FdtException(Properties.Resources.FailedToAddDtm, e);
            }

            return null;
        }

        /// <summary>
        /// Adds the specified DTM device type to the communication channel.
        /// </summary>
        /// <param name="dtmDeviceTypeInfo">DTM device type to add.</param>
        /// <returns>New Dtm node.</returns>
        public IFdtNetworkTopologyNodeDtm AddDtm(IDtmDeviceTypeInfo dtmDeviceTypeInfo)
        {
            // Checked outside the try block, so the ArgumentNullException reaches the caller
            // unwrapped.
            if (dtmDeviceTypeInfo == null)
            {
                throw new ArgumentNullException("dtmDeviceTypeInfo");
            }

            try
            {
                // The busy indicator is disposed on every path. Its progress item runs to 100: 10
                // after the limit check, 80 before topology insertion, then complete.
                using (var busyIndicator = this.Host.UserInterface.CreateBusyIndicator())
                {
                    TranslatableString title = new TranslatableString("AddingDtm_", ResourceBaseName, Assembly.GetExecutingAssembly().FullName, dtmDeviceTypeInfo.Name);
                    busyIndicator.ProgressItem = new ProgressItem(this.Host.ProgressHandler, this, title, 100);

                    // Checks the limit only for the category of the chosen type.
                    NetworkTopology.CheckForDtmLimit(true, dtmDeviceTypeInfo.DtmType);

                    busyIndicator.ProgressItem.SetText(title);
                    busyIndicator.ProgressItem.Percentage = 10;

                    // The DTM is created in the runtime-frame project first. A null result skips
                    // the rest, and the method returns null.
                    IDTMListItem runtimeFrameDtm = this.NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.AddDtm(dtmDeviceTypeInfo.RuntimeFrameTypeInfoProvider);
                    if (runtimeFrameDtm != null)
                    {
                        string dtmListItemID = runtimeFrameDtm.DTMID;

                        IDTMTopologyNode runtimeFrameTopologyNode = null;

                        // If topology insertion throws or returns null, the finally block removes
                        // the freshly created project DTM so it is not left without a topology
                        // position. A thrown error then surfaces as CouldNotAddDtm.
                        try
                        {
                            TranslatableString insertSubtitle = new TranslatableString("InsertingDtmToTopology", ResourceBaseName, Assembly.GetExecutingAssembly().FullName);
                            busyIndicator.ProgressItem.SetText(insertSubtitle);
                            busyIndicator.ProgressItem.Percentage = 80;

                            // Placeholder field devices pass false as the last AddDTM argument,
                            // and all other types pass true.
                            if (dtmDeviceTypeInfo.IsPlaceholderFieldDevice)
                            {
                                runtimeFrameTopologyNode = this.NetworkTopology.RuntimeFrameTopology.AddDTM(dtmListItemID, this.DtmNode.DtmId, this.ChannelId, false);
                            }
                            else
                            {
                                runtimeFrameTopologyNode = this.NetworkTopology.RuntimeFrameTopology.AddDTM(dtmListItemID, this.DtmNode.DtmId, this.ChannelId, true);
                            }

                            // For a parent DTM at FDT 2 or later, the parent is opened and given
                            // the new DTM's id as its child bus address list.
                            if ((this.DtmNode != null) && (this.DtmNode.FdtVersion >= FDTVersion.FdtVersion2))
                            {
                                IDTMProxy parentDtmProxy = this.DtmNode.RuntimeFrameDtmListItem.OpenDTM();
                                parentDtmProxy.SetChildBusAddresses(new[] { dtmListItemID });
                            }
                        }
                        finally
                        {
                            if (runtimeFrameTopologyNode == null)
                            {
                                this.NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.RemoveDTM(dtmListItemID, true);
                            }
                        }

                        // Still reached when AddDTM returned null without throwing. In that case
                        // the private AddDtm below receives a null topology node and returns null.
                        busyIndicator.ProgressItem.SetComplete();

                        // Wraps the runtime-frame DTM as a child node and saves it.
                        return this.AddDtm(runtimeFrameDtm, runtimeFrameTopologyNode);
                    }
                }
            }
            catch (Exception e)
            {
                throw new FdtException(Properties.Resources.CouldNotAddDtm, e);
            }

            return null;
        }

        /// <summary>
        /// Creates a new scan task.
        /// </summary>
        /// <param name="silent">True - perform silent scan.</param>
        /// <returns>New scan task.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public IScanTaskItem CreateScanTask(bool silent)
        {
            // The task is returned undisposed, and the caller owns it from then on.
            ScanTaskItem scanTask = new ScanTaskItem(this.Host, silent);

            // Registers this channel as the only channel the task scans.
            scanTask.AddCommChannel(this);
            return scanTask;
        }

        /// <summary>
        /// Imports a DTM.
        /// </summary>
        /// <param name="name">Name of the imported DTM.</param>
        /// <param name="dtmNode">DTM node of the import file.</param>
        /// <returns>created DTM node.</returns>
        public IFdtNetworkTopologyNodeDtm ImportDtm(string name, DtmNode dtmNode)
        {
            try
            {
                using (var busyIndicator = this.Host.UserInterface.CreateBusyIndicator())
                {
                    TranslatableString title = new TranslatableString("ImportingDtm_", ResourceBaseName, Assembly.GetExecutingAssembly().FullName, name);
                    busyIndicator.ProgressItem = new ProgressItem(this.Host.ProgressHandler, this, title, 100);
                    // Both gateway and device limits are checked because the imported DTM's
                    // category is only known after the import.
                    NetworkTopology.CheckForDtmLimit(true, DtmCategory.Gateway);
                    NetworkTopology.CheckForDtmLimit(true, DtmCategory.Device);

                    busyIndicator.ProgressItem.SetText(title);
                    busyIndicator.ProgressItem.Percentage = 10;

                    // Creates the project DTM from the import file's DTM node. A null result
                    // returns null.
                    IDTMListItem runtimeFrameDtm = this.NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.ImportDTM(dtmNode);
                    if (runtimeFrameDtm != null)
                    {
                        string dtmListItemID = runtimeFrameDtm.DTMID;

                        IDTMTopologyNode runtimeFrameTopologyNode = null;

                        try
                        {
                            TranslatableString insertSubtitle = new TranslatableString("InsertingDtmToTopology", ResourceBaseName, Assembly.GetExecutingAssembly().FullName);
                            busyIndicator.ProgressItem.SetText(insertSubtitle);
                            busyIndicator.ProgressItem.Percentage = 80;

                            // Unlike AddDtm, the last argument is always true and no child bus
                            // addresses are set on the parent. The finally block below applies the
                            // same rollback of the project DTM.
                            runtimeFrameTopologyNode = this.NetworkTopology.RuntimeFrameTopology.AddDTM(dtmListItemID, this.DtmNode.DtmId, this.ChannelId, true);
                        }
                        finally
                        {
                            if (runtimeFrameTopologyNode == null)
                            {
                                this.NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.RemoveDTM(dtmListItemID, true);
                            }
                        }

                        busyIndicator.ProgressItem.SetComplete();

                        IFdtNetworkTopologyNodeDtm newDtmNode = this.AddDtm(runtimeFrameDtm, runtimeFrameTopologyNode);
                        // Refreshes the new node's command states. The AddDtm path does not do
                        // this.
                        newDtmNode.UpdateCommandProvider();

                        return newDtmNode;
                    }
                }
            }
            catch (Exception e)
            {
                throw new FdtException(Properties.Resources.CouldNotAddDtm, e);
            }

            return null;
        }

        /// <summary>
        /// Prepares the node for shutdown and detaches it from the
        /// communication interface.
        /// </summary>
        /// <param name="force">Do not ask the user, just run silently, true - force, false - ask</param>
        /// <returns>True - success, False - failed.</returns>
        public override bool PrepareForShutdown(bool force)
        {
            // Each child DTM is shut down and removed from the topology. The child's own return
            // value is ignored, so only the base result decides what this method returns.
            foreach (IFdtNetworkTopologyNodeDtm dtmNode in this.ChildDtms)
            {
                dtmNode.PrepareForShutdown(force);
                this.NetworkTopology.RemoveNode(dtmNode);
            }

            // The proxy is closed before the base shutdown runs.
            this.CloseChannelProxy();

            if (!base.PrepareForShutdown(force))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the status of all commands, such as enabled, disabled or hidden.
        /// This is automatically called by the Command Framework when the executing
        /// context has changed.
        /// </summary>
        public override void UpdateCommandProvider()
        {
            base.UpdateCommandProvider();

            // Only the device DTM limit is consulted. Both command ids below are enabled or
            // disabled together from this one value.
            bool addAllowed = !this.NetworkTopology.DeviceDtmLimitReached;

            // The id must match the one registered in FillCommandProvider. FindCommands may return
            // no items, in which case nothing changes.
            var addCommands = this.FindCommands("AddNode_094D8A56-A997-44AC-9490-005208860469");
            foreach (ICommandItem addCommand in addCommands)
            {
                ICommandItem item = addCommand;
                item.Enabled = addAllowed;
            }

            // Commands with this id are toggled the same way as the add command, if any exist.
            var addAndRestoreCommands = this.FindCommands("AddAndRestore_68C17BB0-DCDB-4219-9150-7706D04067DE");
            foreach (ICommandItem addAndRestoreCommand in addAndRestoreCommands)
            {
                ICommandItem item = addAndRestoreCommand;
                item.Enabled = addAllowed;
            }
        }
        /// <summary>
        /// Dispose all managed resources.
        /// </summary>
        /// <param name="disposing">Are we disposing?</param>
        protected override void Dispose(bool disposing)
        {
            // CloseChannelProxy does nothing once the proxy is null, so calling it here after
            // PrepareForShutdown is harmless.
            this.CloseChannelProxy();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the children.
        /// </summary>
        protected override void InitializeChildren()
        {
            try
            {
                // Scans every runtime-frame topology node and adopts DTM nodes that hang below
                // this channel.
                foreach (ITopologyNode runtimeFrameTopologyNode in this.NetworkTopology.RuntimeFrameTopology.AllNodes)
                {
                    try
                    {
                        IDTMTopologyNode dtmTopologyNode = runtimeFrameTopologyNode as IDTMTopologyNode;
                        if (dtmTopologyNode != null)
                        {
                            // Collects the ids of all parents of the topology node, because one
                            // DTM can have several parents.
                            List<string> parentNodeIds = dtmTopologyNode.ParentNodes.Select(runtimeFrameParentNode => runtimeFrameParentNode.NodeID).ToList();
                            // A node is adopted only if this channel's DTM is among its parents
                            // and its channel id under that parent equals ChannelId. For example,
                            // a DTM under parent P on channel C1 joins this node only when DtmNode
                            // is P and ChannelId is C1.
                            if ((parentNodeIds.Count > 0) &&
                                  (parentNodeIds.Contains(this.DtmNode.DtmId)) &&
                                  (dtmTopologyNode.GetCommChannelID(this.DtmNode.DtmId) == this.ChannelId))
                            {
                                IDTMListItem runtimeFrameDtm = this.NetworkTopology.FdtProject.RuntimeFrameProject.DTMs[dtmTopologyNode.NodeID];
                                if (runtimeFrameDtm != null)
                                {
                                    // Skips DTMs already wrapped anywhere in the topology, so
                                    // running this again does not create duplicate nodes.
                                    if (!this.NetworkTopology.DtmNodeExists(runtimeFrameDtm.DTMID))
                                    {
                                        this.AddDtm(runtimeFrameDtm, dtmTopologyNode);
                                    }
                                }
                            }
                        }
                    }
                    catch (RuntimeFrameException)
                    {
                    }
                    catch (NullReferenceException)
                    {
                    }
                }
            }
            catch (RuntimeFrameException)
            {
            }
            catch (NullReferenceException)
            {
            }
            finally
            {
                base.InitializeChildren();
            }
        }

        /// <summary>
        /// Command handler for the add command. The result reports success only when a node was
        /// created. A BaseException is shown to the user and returned inside the result, while
        /// other exceptions propagate.
        /// </summary>
        private ICommandResult AddDtm(ICommandItemBase commandItem)
        {
            try
            {
                IFdtNetworkTopologyNodeDtm newNode = this.AddDtm();
                return new CommandResult(newNode != null, newNode);
            }
            catch (BaseException be)
            {
                string message = ExceptionHelper.BuildExceptionMessage(Properties.Resources.CouldNotAddDtm, be);
                this.Host.UserInterface.DisplayMessage(message, Properties.Resources.AddDtm);
                return new CommandResult(null, be);
            }
        }

        /// <summary>
        /// Both arguments must be non-null. The DTM category picks the factory method, and any
        /// category other than Device or Gateway returns null without adding a node.
        /// </summary>
        private IFdtNetworkTopologyNodeDtm AddDtm(IDTMListItem runtimeFrameDtmListItem, IDTMTopologyNode runtimeFrameDtmTopologyNode)
        {
            if ((runtimeFrameDtmListItem != null) && (runtimeFrameDtmTopologyNode != null))
            {
                IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm;
                if (runtimeFrameDtmListItem.DTMTypeInfo.DTMType == DtmCategory.Device)
                {
                    fdtNetworkTopologyNodeDtm = this.Host.WrapperFactory.CreateFdtNetworkTopologyNodeDtmDevice(runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode);
                }
                else if (runtimeFrameDtmListItem.DTMTypeInfo.DTMType == DtmCategory.Gateway)
                {
                    fdtNetworkTopologyNodeDtm = this.Host.WrapperFactory.CreateFdtNetworkTopologyNodeDtmGateway(runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode);
                }
                else
                {
                    return null;
                }

                // The node is attached as a child before SaveDtm is called on it.
                base.AddNodeAsChild(fdtNetworkTopologyNodeDtm);
                fdtNetworkTopologyNodeDtm.SaveDtm();

                return fdtNetworkTopologyNodeDtm;
            }

            return null;
        }

        /// <summary>
        /// Disposes the proxy and clears the field so repeated calls do nothing.
        /// </summary>
        private void CloseChannelProxy()
        {
            if (this.runtimeFrameCommChannelProxy != null)
            {
                this.runtimeFrameCommChannelProxy.Dispose();
                this.runtimeFrameCommChannelProxy = null;
            }
        }

        private void FillCommandProvider()
        {
            // Registers the add command by id, with a localized name and tooltip, and routes it to
            // the private AddDtm handler.
            this.AddCommand(
                "AddNode_094D8A56-A997-44AC-9490-005208860469",
                100,
                new TranslatableString("AddNodeCommandName", ResourceBaseName, Assembly.GetExecutingAssembly().FullName),
                new TranslatableString("AddNodeCommandTooltip", ResourceBaseName, Assembly.GetExecutingAssembly().FullName),
                new CommandProc(this.AddDtm));
        }

        /// <summary>
        /// Builds the list of types offered in the add dialog. The two flags decide whether gateway
        /// and device types are included.
        /// </summary>
        private ReadOnlyCollection<IDtmDeviceTypeInfo> GetCompatibleDtmDeviceTypes(bool includeGatewayDtms, bool includeDeviceDtms)
        {
            // The Contains check below keeps a device type only once, even when several of the
            // channel's protocols list it.
            var compatibleDtmDeviceTypes = new Collection<IDtmDeviceTypeInfo>();
            foreach (var protocol in this.SupportedProtocols)
            {
                // Builds a catalog filter for each protocol. For example, protocol id X gives the
                // filter ProtocolID = 'X', with an empty second argument.
                var protocols = this.FdtContainer.ActiveDtmCatalog.QueryDtmProtocols(string.Format(CultureInfo.InvariantCulture, "ProtocolID = '{0}'", protocol.ProtocolId), string.Empty);

                foreach (var dtmProtocol in protocols)
                {
                    foreach (var deviceType in dtmProtocol.DevicesRequiringProtocol)
                    {
                        if (!compatibleDtmDeviceTypes.Contains(deviceType))
                        {
                            // A type is added only when its category matches an enabled flag. With
                            // both flags false, the list stays empty.
                            if ((includeGatewayDtms && (deviceType.DtmType == DtmCategory.Gateway)) ||
                                (includeDeviceDtms && (deviceType.DtmType == DtmCategory.Device)))
                            {
                                compatibleDtmDeviceTypes.Add(deviceType);
                            }
                        }
                    }
                }
            }

            // Sorts the types by Name and copies them to an array. The result is empty when the
            // channel has no protocols or nothing matches.
            var orderedDtms = compatibleDtmDeviceTypes.OrderBy(item => item.Name);
            var readOnlyCollection = new ReadOnlyCollection<IDtmDeviceTypeInfo>(orderedDtms.ToArray());
            return readOnlyCollection;
        }
    }
}
