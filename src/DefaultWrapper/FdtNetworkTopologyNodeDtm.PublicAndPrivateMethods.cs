/*
 * Implements the user-facing operations of a DTM node in the network topology: uploading the
 * device document for printing, building restore commands from stored data-set files, removing the
 * node with its child DTMs, restoring, saving, uploading, addressing, and building child nodes
 * from the runtime proxy. Most public operations first open the DTM when IsDtmOpen is false, so
 * callers need not open it themselves, and none of them close it again. Command handlers such as
 * RestoreFile and Download wrap a worker call in a CommandResult and turn a BaseException into a
 * message box plus a failed result. The uploadBeforeSaveSucess flag and the
 * uploadBeforeSaveFinished wait handle are shared between the upload-finished handler and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using LANLAVAN.BRAMENO.Commands;
using LANLAVAN.BRAMENO.Delegates;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Exceptions;
using LANLAVAN.BRAMENO.Fdt.EventArguments;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Print;
using LANLAVAN.BRAMENO.Fdt.Protocols;
using LANLAVAN.BRAMENO.Fdt.Services;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.UI;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// Implementation of a fdt dtm node in the network topology.
    /// </summary>
    public partial class FdtNetworkTopologyNodeDtm : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeDtm
    {
        /// <summary>
        /// Creates and starts the upload of the device document.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "OK here.")]
        public IPrintProjectFormatter UploadDocument()
        {
            // Any failure, whether opening the DTM, building the print project or starting the
            // upload, is logged at debug level and rethrown wrapped in an FdtException, so callers
            // see a single exception type.
            try
            {
                if (!IsDtmOpen)
                {
                    // The DTM has to be open before its data can be printed, so a closed DTM is
                    // opened here and is left open afterwards.
                    OpenDtm();
                }

                // The print project holds a single node, this DTM, and uses the node name as the
                // document title.
                var printProject = new PrintProject(FdtProject)
                {
                    DocumentTitle = Name
                };

                printProject.AddPrintNode(new PrintNode(this, printProject));

                var printFormatterUpload = new PrintProjectFormatterUpload(Host, printProject);
                // The formatter is returned already started and is not disposed here, so its
                // lifetime passes to the caller.
                printFormatterUpload.Start();

                return printFormatterUpload;
            }
            catch (System.Exception ex)
            {
                if (Logger.IsDebugEnabled)
                {
                    var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Properties.Resources.FailedToGetDeviceReportXml, ex);
                    Logger.Debug(exceptionMessage);
                }

                throw new FdtException(Properties.Resources.FailedToGetDeviceReportXml, ex);
            }
        }

        /// <summary>
        /// Refreshes the restore commands.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "OK here.")]
        public void RefreshRestoreCommands()
        {
            // Rebuilds the children of the restore command from the data-set files in the DTM
            // instance folder; when no restore command is found, nothing changes.
            var dtmFileCompareServiceAgent = new FcDtmFileCompareServiceAgent();

            var restoreCommand = FindCommand("Restore_AA6E90EA-F146-4A75-817E-E3C3D0E984BF");
            if (restoreCommand == null)
            {
                return;
            }

            // Remove all dynamic file commands
            foreach (var restoreBrowseCommand in restoreCommand.ChildCommands
                .Where(childCommand => childCommand.Id != "RestoreBrowse_5ED677D1-3F6F-4620-B797-AA7FCA7F9B24"))
            {
                // Every child except the browse entry is removed, so file entries from an earlier
                // refresh disappear while the browse entry stays in place.
                restoreCommand.RemoveCommand(restoreBrowseCommand);
            }

            // Item numbers start at 100 and grow by one for each matching file across both file
            // types; for example, two matching .dcdtm files get 100 and 101, and the first
            // matching .fcdtm file then gets 102.
            var itemNumber = 100;
            var dtmInstanceDataPath = DefaultDtmInstanceDataPath;

            // Refresh discards the cached FileInfo state so that Exists reflects the folder as it
            // is now; without the folder, the restore command keeps only the browse entry.
            dtmInstanceDataPath.Refresh();
            if (!dtmInstanceDataPath.Exists)
            {
                return;
            }

            // The filter carries this DTM type's vendor, device type name and required protocols,
            // and each file is checked against it before it is offered.
            var dtmFilterParameter = CreateDtmFilterParameter();

            // Newest files come first, ordered by last write time, so the most recent data set is
            // at the top within each file type.
            var fileInfos = dtmInstanceDataPath.GetFiles("*.dcdtm", SearchOption.TopDirectoryOnly)
                .OrderByDescending(fileInfo => fileInfo.LastWriteTimeUtc);

            foreach (var fileInfo in fileInfos)
            {
                if (!dtmFileCompareServiceAgent.FileMatchesDtm(dtmFilterParameter, fileInfo.FullName)) continue;

                // The command id is the file's full path, which RestoreFile later turns back into
                // a FileInfo; the display text is the file name, and the second translatable
                // string is a resource text that takes the file name as its argument.
                var restoreCmd = new CommandItem(fileInfo.FullName, itemNumber++, new TranslatableString(fileInfo.Name),
                    new TranslatableString(
                        "RestoresTheDtmDataSetStoredIn_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
                        Assembly.GetExecutingAssembly().FullName, fileInfo.Name),
                    RestoreFile);

                restoreCommand.AddCommand(restoreCmd);
            }

            // .fcdtm files are listed after all .dcdtm files, with the same matching and ordering,
            // and they continue the item numbering.
            fileInfos = dtmInstanceDataPath.GetFiles("*.fcdtm", SearchOption.TopDirectoryOnly)
                .OrderByDescending(fileInfo => fileInfo.LastWriteTimeUtc);

            foreach (var fileInfo in fileInfos)
            {
                if (!dtmFileCompareServiceAgent.FileMatchesDtm(dtmFilterParameter, fileInfo.FullName)) continue;

                var restoreCmd = new CommandItem(fileInfo.FullName, itemNumber++, new TranslatableString(fileInfo.Name),
                    new TranslatableString(
                        "RestoresTheDtmDataSetStoredIn_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
                        Assembly.GetExecutingAssembly().FullName, fileInfo.Name),
                    RestoreFile);

                restoreCommand.AddCommand(restoreCmd);
            }
        }

        /// <summary>
        /// Removes the specified ask.
        /// </summary>
        /// <param name="ask">if set to <c>true</c> [ask].</param>
        /// <exception cref="LANLAVAN.BRAMENO.Fdt.Exceptions.FdtException">
        /// </exception>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals",
            Justification = "OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "OK here.")]
        public void Remove(bool ask, bool validateRemove, bool forced)
        {
            // Any exception during removal, including a rejected validation, ends up as an
            // FdtException wrapping the original.
            try
            {
                // Remember parent dtm and channel id. This is necessary when this node represents the topology root node.
                // After its removal the parent is not available anymore.
                // TheIDs are necessary for correct removal in the project file, see PAGR-2278 for background information.
                string parentDtmId = null;
                string parentChannelId = null;

                // For a node without a parent DTM, both ids stay null and are passed on as null.
                if (ParentDtm != null)
                {
                    parentDtmId = ParentDtm.DtmId;
                    // ParentChannel is read whenever ParentDtm is set, so the two must be present
                    // together.
                    parentChannelId = ParentChannel.ChannelId;
                }

                // Validation runs only when requested and not already forced; if the runtime
                // topology rejects the removal, Yes switches to forced mode, while No or Cancel
                // aborts with an exception.
                if (validateRemove && !forced)
                {
                    var canRemove = NetworkTopology.RuntimeFrameTopology.ValidateRemoveDTM(DtmId, parentDtmId);
                    if (!canRemove)
                    {
                        var question = Properties.Resources.ValidateRemoveNodeHasFailedDoYouWantToTryToRemoveItInForcedMode;
                        var result = Host.UserInterface.DisplayMessage(question, Properties.Resources.RemoveNode, MessageButton.YesNoCancel,
                            MessageType.Question, DefaultMessageButton.Button3);

                        if (result != ResultMessage.Yes)
                        {
                            throw new FdtException(Properties.Resources.CouldNotRemoveDtmValidationFailed);
                        }

                        // From here on, forced also applies to the child removals, to going
                        // offline and to the project removal.
                        forced = true;
                    }
                }

                var text = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DoYouReallyWantToRemoveTheNode_, Name);

                // Confirmation is asked only after validation; any answer other than Yes returns
                // without removing anything. Child DTMs are always removed without asking.
                if (ask && Host.UserInterface.DisplayMessage(text, Properties.Resources.RemoveNode, MessageButton.YesNo,
                    MessageType.Question, DefaultMessageButton.Button2) != ResultMessage.Yes)
                {
                    return;
                }

                // Children are removed before this node, with the same validation flag and forced
                // state, so each child detaches while its parent still exists.
                foreach (var childDtm in ChildDtms)
                {
                    childDtm.Remove(false, validateRemove, forced);
                }

                // The GUI is closed and the device is taken offline before the DTM itself is
                // closed; forced is passed on to GoOffline.
                CloseGui();

                GoOffline(forced);

                if (IsDtmOpen)
                {
                    CloseDtm();
                }

                // Removal from the runtime topology uses the parent id captured at the start.
                NetworkTopology.RuntimeFrameTopology.RemoveDTM(DtmId, parentDtmId, validateRemove);

                try
                {
                    // If the unforced project removal throws, the user is warned and a forced
                    // removal is tried; if that retry also fails, the failure is only logged and
                    // shown, and the method still goes on to dispose the node. A failure that
                    // occurs when already forced is rethrown and ends up in the outer
                    // FdtException.
                    NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.RemoveDTM(DtmId, forced);
                }
                catch (System.Exception)
                {
                    if (!forced)
                    {
                        try
                        {
                            Logger.Debug(Properties.Resources.RemovingDtmFailedTryToRemoveInForcedMode);

                            Host.UserInterface.DisplayMessage(
                                Properties.Resources.RemovingDtmInUnforcedModeHasFailedSystemIsRemovingItInForcedMode,
                                    Properties.Resources.RemoveNode, MessageButton.OK, MessageType.Warning, DefaultMessageButton.Button1);

                            NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.RemoveDTM(DtmId, true);
                        }
                        catch (System.Exception exception)
                        {
                            Logger.Debug(Properties.Resources.RemovingDtmInForcedModeFailed, exception);

                            var message = ExceptionHelper.BuildExceptionMessage(
                                Properties.Resources.RemovingDtmInForcedModeAlsoHasFailed, exception);

                            Host.UserInterface.DisplayMessage(message, Properties.Resources.RemoveNode, MessageButton.OK, MessageType.Warning, DefaultMessageButton.Button1);
                        }
                    }
                    else
                    {
                        throw;
                    }
                }

                // Disposal comes last, after the topology and project removal, including a handled
                // failure of the forced retry.
                base.Dispose();
            }
            catch (System.Exception exception)
            {
                throw new FdtException(Properties.Resources.CouldNotRemoveDtm, exception);
            }
        }

        /// <summary>
        /// Reports the error.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="ex">The ex.</param>
        public void ReportError(string description, System.Exception ex)
        {
            // The error is only written to the debug log, and only when debug logging is enabled;
            // nothing is shown to the user or rethrown.
            if (Logger.IsDebugEnabled)
            {
                var exceptionMessage = ExceptionHelper.BuildExceptionMessage(description, ex);
                Logger.Debug(exceptionMessage);
            }
        }

        /// <summary>
        /// Reports the error.
        /// </summary>
        /// <param name="description">The description.</param>
        public void ReportError(string description)
        {
            // Works like the two-argument overload but logs the plain description, with no
            // exception details.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(description);
            }
        }

        /// <summary>
        /// Restores the file.
        /// </summary>
        /// <param name="commandItem">The command item.</param>
        /// <returns>Result of the given command.</returns>
        public ICommandResult RestoreFile(ICommandItemBase commandItem)
        {
            if(commandItem == null)
            {
                throw new ArgumentNullException(nameof(commandItem));
            }

            // The command id holds the data-set file's full path, as set when the restore commands
            // are built.
            try
            {
                // if offline functions are always shown we do not want to show the message!
                if (null != AssignedDtmDeviceType && AssignedDtmDeviceType.AlwaysShowOfflineFunctions == "1")
                {
                	// Only an AlwaysShowOfflineFunctions value equal to the string "1" skips the
                	// question; any other value, or no assigned device type, asks the user first.
                	return new CommandResult(RestoreFile(new FileInfo(commandItem.Id)), this);
                }

                var text = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DoYouReallyWantToRestoreTheDtmDataSet_, commandItem.Text);

                var result = Host.UserInterface.DisplayMessage(text, Properties.Resources.RestoreDtmData, MessageButton.YesNo,
                    MessageType.Question, DefaultMessageButton.Button3);

                // Any answer other than Yes gives a result of false without touching the DTM.
                if (result == ResultMessage.Yes)
                {
                    return new CommandResult(RestoreFile(new FileInfo(commandItem.Id)),this);
                }

                return new CommandResult(false,this);
            }
            catch (BaseException ex)
            {
                // Only a BaseException is caught and shown; other exception types reach the
                // caller. The failed result carries the exception instead of a value.
                var message = ExceptionHelper.BuildExceptionMessage(Properties.Resources.CouldNotRestoreDtm, ex);
                Host.UserInterface.DisplayMessage(message, Properties.Resources.RestoreDtm, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Saves the dtm.
        /// </summary>
        public void SaveDtm()
        {
            // Saving needs an open DTM, so a closed one is opened first and stays open.
            if (!IsDtmOpen)
            {
                OpenDtm();
            }

            dtmProxy.SaveDtm();
        }

        /// <summary>
        /// Sets the automatic bus addresses.
        /// </summary>
        /// <param name="childIds">The child ids.</param>
        /// <exception cref="LANLAVAN.BRAMENO.Fdt.Exceptions.FdtException">
        /// </exception>
        public void SetChildBusAddresses(string[] childIds)
        {
            // Opens the DTM if needed, then hands the child ids unchanged to the DTM proxy.
            if (!IsDtmOpen)
            {
                OpenDtm();
            }

            DtmProxy.SetChildBusAddresses(childIds);
        }

        /// <summary>
        /// Sets the new address to the node, parsed for the protocol (if any).
        /// </summary>
        /// <param name="protocolId"></param>
        /// <param name="newAddress"></param>
        public void SetProtocolSpecificBusAddress(string protocolId, string newAddress)
        {
            // If no handler is registered for the protocol id, the address is stored exactly as
            // given; otherwise the handler's parsed form is stored.
            var parsedAddress = newAddress;

            var protocolHandler = Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(protocolId);
            if (null != protocolHandler)
            {
                parsedAddress = protocolHandler.ParseBusAddress(newAddress);
            }

            BusAddress = parsedAddress;
        }

        /// <summary>
        /// Sets the protocol specific comm parameters.
        /// </summary>
        /// <param name="scanResultItem">The scan result item.</param>
        public void SetProtocolSpecificCommParameters(IScanResultItem scanResultItem)
        {
            // A null scan item, or a protocol with no registered handler, leaves the communication
            // parameters unchanged; the handler receives this node so it can set them on it.
            if (null != scanResultItem)
            {
                var protocolHandler = Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(scanResultItem.BusProtocolId);
                if (null != protocolHandler)
                {
                    protocolHandler.SetProtocolSpecificCommParameters(this, scanResultItem);
                }
            }
        }

        /// <summary>
        /// Updates the command provider.
        /// </summary>
        public override void UpdateCommandProvider()
        {
            // Base commands are updated first; then every add-node and add-and-restore command is
            // enabled only while the topology's device DTM limit has not been reached.
            base.UpdateCommandProvider();

            var addNodeCommands = FindCommands("AddNode_094D8A56-A997-44AC-9490-005208860469");
            foreach(var addNodeCommand in addNodeCommands)
            {
                addNodeCommand.Enabled = !NetworkTopology.DeviceDtmLimitReached;
            }

            var addNodeAndRestoreCommands = FindCommands("AddAndRestore_68C17BB0-DCDB-4219-9150-7706D04067DE");
            foreach(var addNodeAndRestoreCommand in addNodeAndRestoreCommands)
            {
                addNodeAndRestoreCommand.Enabled = !NetworkTopology.DeviceDtmLimitReached;
            }

            // Each communication channel refreshes its own commands before the DTM proxy's driver
            // commands are updated.
            foreach (var commChannel in CommChannels)
            {
                commChannel.UpdateCommandProvider();
            }

            // Update commands of FDT DTM proxy (driver commands)
            UpdateDtmCommands();
        }

        /// <summary>
        /// Updates the online device information.
        /// </summary>
        public void UpdateOnlineDeviceInformation()
        {
            // The work runs on a thread-pool thread through the delegate's BeginInvoke, while the
            // calling thread keeps the user interface responsive by processing events every 10 ms
            // until the work completes.
            var del = new UpdateOnlineDeviceInformationDel(UpdateOnlineDeviceInformationAsync);

            var asyncResult = del.BeginInvoke(null, null);

            // Process the user interface events until the dtm node scan has been finished.
            while (!asyncResult.IsCompleted)
            {
                Host.UserInterface.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Updates the physical device identification set.
        /// </summary>
        /// <param name="currentPhysicalDeviceIdentifications">The current physical device identifications.</param>
        public void UpdatePhysicalDeviceIdentificationSet(ReadOnlyCollection<IDeviceIdentificationItem> currentPhysicalDeviceIdentifications)
        {
            Host.FdtProjectManager.UpdatePhysicalDeviceIdentificationSet(this, currentPhysicalDeviceIdentifications);
        }

        /// <summary>
        /// Uploads from device.
        /// </summary>
        /// <remarks>
        /// If not online connects with default protocol.
        /// </remarks>
        public bool Upload()
        {
            // When offline, the node tries to go online first; if it is still offline afterwards,
            // the method returns false without uploading.
            try
            {
                if (!IsOnline)
                {
                    GoOnline(global::Fdt.Dtm.ConnectMode.eConnectMode_Offline);
                }

                if (IsOnline)
                {
                    // The application is locked under the DTM id, parsed as a Guid, before the
                    // upload starts; this method releases the lock only on the failure path.
                    Host.FdtUserInterface.LockApplication(Properties.Resources.ReadingFromDevice, Guid.Parse(DtmProxy.DtmId));
                    DtmProxy.UploadParameters();
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(Properties.Resources.FailedToUploadParameters, ex);
                }

                Host.FdtUserInterface.UnlockApplication(Guid.Parse(DtmProxy.DtmId));
                throw new FdtException(Properties.Resources.FailedToUploadParameters, ex);
            }

            return false;
        }

        #region Private Methods

        /// <summary>
        /// The DTM is closed first; the progress handler is then detached before its receiver is
        /// disposed, so no progress events reach this node during teardown; base disposal runs
        /// last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IsDtmOpen)
            {
                CloseDtm();
            }

            progressEventReceiver.ProgressItemChanged -= HandleProgressItemChanged;
            progressEventReceiver.Dispose();
            uploadBeforeSaveFinished.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the children, communication channel, modules, blocks und process channels.
        /// </summary>
        protected override void InitializeChildren()
        {
            // The DTM is opened unconditionally, because the child lists come from its runtime
            // proxy.
            OpenDtm();

            // Children are added in a fixed order: communication channels, then blocks, modules
            // and process channels. A RuntimeFrameException stops the building at that point,
            // keeps the children already added, and is only logged; base initialization still runs
            // afterwards.
            try
            {
                foreach (OEMFDTContainer.Runtime.ICommChannelProxy commChannel in DtmProxy.RuntimeDtmProxy.CommChannels)
                {
                    var commChannelNode = Host.WrapperFactory.CreateFdtNetworkTopologyNodeCommChannel(commChannel);
                    AddNodeAsChild(commChannelNode);
                }

                if (DtmProxy.RuntimeDtmProxy.HasBlocks)
                {
                    foreach (OEMFDTContainer.Runtime.IDTMProxy blockProxy in DtmProxy.RuntimeDtmProxy.Blocks)
                    {
                        // Blocks and modules are first wrapped in proxies owned by this node, and
                        // then wrapped in topology nodes.
                        var blockDtmProxy = Host.WrapperFactory.CreateDtmProxy(this, blockProxy);
                        var fdtBlock = Host.WrapperFactory.CreateFdtNetworkTopologyNodeBlock(blockDtmProxy);
                        AddNodeAsChild(fdtBlock);
                    }
                }

                if (DtmProxy.RuntimeDtmProxy.HasModules)
                {
                    foreach (OEMFDTContainer.Runtime.IModuleProxy moduleProxy in DtmProxy.RuntimeDtmProxy.Modules)
                    {
                        var moduleDtmProxy = Host.WrapperFactory.CreateModuleProxy(this, moduleProxy);
                        var fdtModule = Host.WrapperFactory.CreateFdtNetworkTopologyNodeModule(moduleDtmProxy);
                        AddNodeAsChild(fdtModule);
                    }
                }

                // Process channels are read only from proxies implementing IFDT12xDTMProxy; other
                // proxies skip them.
                var runtimeDtmProxy = DtmProxy.RuntimeDtmProxy as OEMFDTContainer.Runtime.IFDT12xDTMProxy;
                if (null != runtimeDtmProxy && runtimeDtmProxy.HasProcessChannels)
                {
                    foreach (OEMFDTContainer.Runtime.IProcessChannelProxy processChannelProxy in runtimeDtmProxy.ProcessChannels)
                    {
                        var processChannelDtmProxy = Host.WrapperFactory.CreateProcessChannelProxy(this, processChannelProxy);
                        var fdtProcessChannel = Host.WrapperFactory.CreateFdtNetworkTopologyNodeProcessChannel(processChannelDtmProxy);
                        AddNodeAsChild(fdtProcessChannel);
                    }
                }
            }
            catch (OEMFDTContainer.Runtime.Exceptions.RuntimeFrameException exception)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(Properties.Resources.AccessToCommChannelListFailed, exception);
                }
            }

            base.InitializeChildren();
        }

        /// <summary>
        /// Updates the online device information asynchronous.
        /// </summary>
        protected void UpdateOnlineDeviceInformationAsync()
        {
            try
            {
                // Nothing is read when no device type is assigned, when it requires no protocols,
                // when no protocol is chosen for communication, or when no handler is registered
                // for that protocol.
                if (null != AssignedDtmDeviceType &&
                    AssignedDtmDeviceType.RequiredProtocols.Count > 0)
                {
                    var protocolToBeUsedForCommunication = ProtocolToBeUsedForCommunication;
                    if (protocolToBeUsedForCommunication == null)
                    {
                        return;
                    }

                    var protocolHandler = Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
                        protocolToBeUsedForCommunication.ProtocolId.ToString());

                    if (null != protocolHandler)
                    {
                        ReadFromDeviceOnlyScanIdentificationInfo scanIdentificationInfo;
                        // An existing physical identification is reused as the scan target;
                        // otherwise, the target is described by bus address, tag, and the name and
                        // id of the communication protocol.
                        if (CurrentPhysicalDeviceIdentification != null)
                        {
                            scanIdentificationInfo = new ReadFromDeviceOnlyScanIdentificationInfo(
                                Host,
                                CurrentPhysicalDeviceIdentification);
                        }
                        else
                        {
                            scanIdentificationInfo = new ReadFromDeviceOnlyScanIdentificationInfo(
                                Host,
                                BusAddress,
                                Tag,
                                protocolToBeUsedForCommunication.Name,
                                protocolToBeUsedForCommunication.ProtocolId.ToString());
                        }

                        // The handler can adjust the scan info for the parent channel before the
                        // identifications are read, and the identifications it returns are passed
                        // to the project manager for this node.
                        protocolHandler.UpdateScanIdentificationInfo(ParentChannel, scanIdentificationInfo, this);

                        var currentPhysicalDeviceIdentifications = protocolHandler.GetPhysicalDeviceIdentifications(scanIdentificationInfo);

                        UpdatePhysicalDeviceIdentificationSet(currentPhysicalDeviceIdentifications);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged at debug level and rethrown as an FdtException with the
                // updating-failed message.
                var message = Properties.Resources.UpdatingDeviceInformationFailed;

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                // Throw as fdt exception
                throw new FdtException(message, ex);
            }
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="pathOrUrl">The path or URL.</param>
        /// <returns>Result of the <see cref="Process.Start(string)"/> method.</returns>
        /// <exception cref="FdtException">
        /// </exception>
        private static bool OpenDocument(Uri pathOrUrl)
        {
            // File URIs are started by their unescaped local path (for example, %20 becomes a
            // space), and other URIs by their absolute form. The method returns true whenever
            // Process.Start does not throw; a null URI also ends in an FdtException because it is
            // accessed inside the try.
            try
            {
                if (pathOrUrl.IsFile)
                {
                    Process.Start(Uri.UnescapeDataString(pathOrUrl.LocalPath));
                }
                else
                {
                    Process.Start(pathOrUrl.AbsoluteUri);
                }

                return true;
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Properties.Resources.CouldNotOpenDocument, ex);
            }
        }

        /// <summary>
        /// Adds the and restore file.
        /// </summary>
        /// <param name="fileInfo">The file information.</param>
        /// <returns>The added dtm instance.</returns>
        /// <exception cref="FdtException"></exception>
        private IFdtNetworkTopologyNodeDtm AddAndRestoreFile(FileInfo fileInfo)
        {
            // The application stays locked for the whole add-and-restore and is unlocked in
            // finally, whatever the outcome.
            var guidAddAndRestore = Host.FdtUserInterface.LockApplication(Properties.Resources.PleaseDoNotPressAnyButtonUntilRestoreHasBeenCompleted);

            try
            {
                // The vendor and device type name stored in the file are matched
                // case-insensitively against the active catalog; the first match is used, and when
                // nothing matches, a warning is shown and null is returned.
                var dtmFilterInfo = FcDtmFileCompareServiceAgent.ReadFileParameter(fileInfo.FullName);

                var matchingDtmTypeInfos = FdtContainer.ActiveDtmCatalog.DtmDeviceTypes.Where(dtmTypeInfo =>
                    String.Compare(dtmTypeInfo.Name, dtmFilterInfo.DeviceTypeName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(dtmTypeInfo.Vendor.Name, dtmFilterInfo.VendorName, StringComparison.OrdinalIgnoreCase) == 0);

                var dtmDeviceTypeInfo = matchingDtmTypeInfos.FirstOrDefault();

                if (dtmDeviceTypeInfo == null)
                {
                    Host.UserInterface.DisplayMessage(
                        Properties.Resources.DtmOfSelectedFileIsNotAvailableOnThisComputer,
                        Properties.Resources.AddAndRestoreCommandName, MessageButton.OK, MessageType.Warning, DefaultMessageButton.Button1);

                    return null;
                }

                // The new DTM node is added as a child and saved before its data set is loaded
                // from the file.
                var dtmNode = AddDtm(dtmDeviceTypeInfo);
                dtmNode.SaveDtm();

                try
                {
                    // If loading returns false, the new node is removed in forced mode without
                    // asking, and null is returned; an exception from loading is wrapped as an
                    // FdtException.
                    var success = Host.FdtProjectManager.LoadDtmDataSetFromFile(dtmNode, fileInfo);

                    if (!success)
                    {
                        dtmNode.Remove(false, true, true);
                    }

                    return success ? dtmNode : null;
                }
                catch (System.Exception ex)
                {
                    throw new FdtException(Properties.Resources.CouldNotRestoreTheDtmDataset, ex);
                }
            }
            finally
            {
                Host.FdtUserInterface.UnlockApplication(guidAddAndRestore);
            }
        }

        /// <summary>
        /// Compares this instance.
        /// </summary>
        /// <returns>
        /// <b>True</b> if this is succeeded, otherwise<b> false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Uncommented above.")]
        private bool Compare()
        {
            Host.UserInterface.DisplayMessage(
                Properties.Resources.NotYetImplemented,
                Properties.Resources.CompareDtmData, MessageButton.OK,
                MessageType.Warning);

            return true;
        }

        /// <summary>
        /// Compares the specified command item.
        /// </summary>
        /// <param name="commandItem">The command item.</param>
        /// <returns>
        /// <b>True</b> if this is succeeded, otherwise<b> false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "commandItem",
            Justification = "OK here.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Uncommented above.")]
        private ICommandResult Compare(ICommandItemBase commandItem)
        {
            try
            {
                return new CommandResult(Compare(), this);
            }
            catch (BaseException ex)
            {
                var message = ExceptionHelper.BuildExceptionMessage(Properties.Resources.CouldNotCompareDtmData, ex);
                Host.UserInterface.DisplayMessage(message, Properties.Resources.CompareDtmData, MessageButton.OK,
                    MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Creates the dtm filter parameter.
        /// </summary>
        /// <returns>
        /// The <see cref="FcDtmFilterParameter"/> that represents the created instance of type
        /// <see cref="FcDtmFilterParameter"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Uncommented above.")]
        private FcDtmFilterParameter CreateDtmFilterParameter()
        {
            // The filter names this DTM type's vendor and device type and lists each of its
            // required protocols by id and name.
            var dtmTypeInfo = DtmTypeInfo;

            var dtmFilterParameter = new FcDtmFilterParameter { VendorName = dtmTypeInfo.Vendor, DeviceTypeName = dtmTypeInfo.Name };
            foreach (var busCategory in dtmTypeInfo.RequiredProtocols)
            {
                dtmFilterParameter.AddRequiredProtocol(busCategory.ProtocolId.ToString(), busCategory.ProtocolName);
            }

            return dtmFilterParameter;
        }

        private FcDtmFilterParameter CreateDtmFilterParameterForChildren()
        {
            var dtmTypeInfo = DtmTypeInfo;

            // Unlike CreateDtmFilterParameter, vendor and device type are set to "*", and the
            // protocols come from the supported list instead of the required list.
            var dtmFilterParameter = new FcDtmFilterParameter{VendorName = "*", DeviceTypeName = "*"};
            foreach (var busCategory in dtmTypeInfo.SupportedProtocols)
            {
	            dtmFilterParameter.AddRequiredProtocol(busCategory.ProtocolId.ToString(), busCategory.ProtocolName);
            }

            return dtmFilterParameter;
        }

        /// <summary>
        /// Disables the save &amp; restore commands.
        /// </summary>
        private void DisableSaveRestore()
        {
            // Every save command and every restore command, together with all of its child
            // entries, is disabled; nothing here enables them again.
            foreach (var saveCommand in FindCommands("Save_1EB24620-A882-4459-BDFE-9A93639BB432"))
            {
                saveCommand.Enabled = false;
            }

            foreach (var restoreCommand in FindCommands("Restore_AA6E90EA-F146-4A75-817E-E3C3D0E984BF"))
            {
                restoreCommand.Enabled = false;

                foreach (var childCommand in restoreCommand.ChildCommands)
                {
                    childCommand.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Downloads the specified command item.
        /// </summary>
        /// <param name="commandItem">The command item.</param>
        /// <returns>Result of the given command.</returns>
        /// <exception cref="LANLAVAN.BRAMENO.Fdt.Exceptions.FdtException">
        /// </exception>
        private ICommandResult Download(ICommandItemBase commandItem)
        {
            try
            {
                // A BaseException from the download is shown to the user and returned in the
                // result; other exceptions reach the caller.
                return new CommandResult(Download(), this);
            }
            catch (BaseException ex)
            {
                var message = ExceptionHelper.BuildExceptionMessage(Properties.Resources.CouldNotDownloadData, ex);
                Host.UserInterface.DisplayMessage(message, Properties.Resources.Download, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        private void DtmUploadBeforeSaveFinished(object sender, DtmUploadFinishedEventArgs e)
        {
            // The success flag is written before the wait handle is set, so a thread woken by
            // uploadBeforeSaveFinished reads the result of this upload.
            uploadBeforeSaveSucess = e.Success;
            uploadBeforeSaveFinished.Set();
        }

        #endregion
    }
}
