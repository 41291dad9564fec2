using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.EventArguments;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.FileHandling;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.UI;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Fdt.Frame.ImportExport;
using OEMFDTContainer.Runtime;
using log4net;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>Encapsulates a DTM including all logic for accessing it.</summary>
    public partial class FdtNetworkTopologyNodeDtm : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeDtm
    {
        #region IFdtNetworkTopologyNodeDtm Members

        /// <summary>Gets the serial number identification of the device.</summary>
        public IDeviceIdentificationItem SerialNumberIdentification
        {
            get
            {
                // The identification items are tried in a fixed priority order, and the first one
                // that exists with a non-empty value wins. Reordering these checks changes which
                // serial number is shown and used in file names.
                if (CurrentPhysicalDeviceIdentification != null)
                {
                    IDeviceIdentificationItem serialNumber = CurrentPhysicalDeviceIdentification.GetIdentificationItem("IdExtendedHartSerialNumber");
                    if (serialNumber != null && string.IsNullOrEmpty(serialNumber.Value) == false)
                        return serialNumber;
                    serialNumber = CurrentPhysicalDeviceIdentification.GetIdentificationItem("IdEnpSerialNumber");
                    if (serialNumber != null && string.IsNullOrEmpty(serialNumber.Value) == false)
                        return serialNumber;
                    serialNumber = CurrentPhysicalDeviceIdentification.GetIdentificationItem("IdImSerialNumber");
                    if (serialNumber != null && string.IsNullOrEmpty(serialNumber.Value) == false)
                        return serialNumber;
                    serialNumber = CurrentPhysicalDeviceIdentification.GetIdentificationItem("IdSerialNumber");
                    if (serialNumber != null && string.IsNullOrEmpty(serialNumber.Value) == false)
                        return serialNumber;
                }
                // Returns null both when there is no physical identification and when none of the
                // four items has a value.
                return null;
            }
        }

        /// <summary>Gets a value indicating whether the device in this DTM supports hardware scan for device recognition.</summary>
        public bool SupportsHardwareScan
        {
            get
            {
                // Reading this property opens the DTM as a side effect if it is closed. It stays
                // open afterwards.
                if (IsDtmOpen == false)
                    OpenDtm();
                return DtmProxy.SupportsHardwareScan;
            }
        }

        /// <summary>Gets a value indicating whether the device connected to this DTM node supports scanning.</summary>
        public bool SupportsScanning
        {
            // True only if at least one comm channel lists at least one supported protocol. With
            // no channels it is false.
            get { return System.Linq.Enumerable.Any(CommChannels, commChannel => System.Linq.Enumerable.Any(commChannel.SupportedProtocols)); }
        }

        /// <summary>
        /// Gets or sets the user defined name for a device (e.g. "TT2201" or "Gateway"). 
        /// This name is set by the vendor tool used for configuration of this DTM. 
        /// It can be used to distinguish between two identical devices.
        /// </summary>
        public string Tag
        {
            get
            {
                // While the DTM is open the proxy's tag is read. When it is closed the tag stored
                // in the frame's DTM list item is used, so the DTM does not have to be opened just
                // to read it.
                if (IsDtmOpen == true)
                    return DtmProxy.Tag;
                return runtimeFrameDtmListItem.TAG;
            }
            set
            {
                // Writing always goes through the proxy, so the setter opens the DTM if it is
                // closed.
                if (IsDtmOpen == false)
                    OpenDtm();
                DtmProxy.Tag = value;
            }
        }

        /// <summary>Gets the default DTM instance data file name.</summary>
        private string DefaultDtmInstanceDataFileName
        {
            get
            {
                string result;
                string serialNumber = SerialNumber;
                // Produces "<Tag>_<serial>_<yyyy.MM.dd_HHmmss>.dcdtm", or
                // "<Tag>_<yyyy.MM.dd_HHmmss>.dcdtm" when no serial number is known. Tag and serial
                // are trimmed first. The time stamp resolves to whole seconds, so two saves in the
                // same second get the same name.
                if (string.IsNullOrEmpty(serialNumber) == false)
                    result = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2:yyyy.MM.dd_HHmmss}.dcdtm", Tag.Trim(), serialNumber.Trim(), DateTime.Now);
                else
                    result = string.Format(CultureInfo.InvariantCulture, "{0}_{1:yyyy.MM.dd_HHmmss}.dcdtm", Tag.Trim(), DateTime.Now);
                // Sanitising runs after formatting, so characters in the tag or serial that are
                // invalid in file names are handled here and not earlier.
                result = FileHandler.ConvertToValidFileName(result);
                return result;
            }
        }

        /// <summary>Gets the default DTM instance data path.</summary>
        private DirectoryInfo DefaultDtmInstanceDataPath
        {
            get
            {
                // Create directory structure
                DirectoryInfo commonDocumentsPath = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) is var common && common.Length > 0 ? common : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                // Each level is looked up before it is created, so an existing Manufacturer,
                // ApplicationName or DeviceData folder under the common documents folder is reused
                // and left as it is.
                DirectoryInfo manufacturerPath = Path.IsPathRooted(Host.Manufacturer) ? Directory.CreateDirectory(Host.Manufacturer) : commonDocumentsPath.GetDirectories(Host.Manufacturer).FirstOrDefault();
                if (manufacturerPath == null)
                    manufacturerPath = commonDocumentsPath.CreateSubdirectory(Host.Manufacturer);
                DirectoryInfo applicationNamePath = manufacturerPath.GetDirectories(Host.ApplicationName).FirstOrDefault();
                if (applicationNamePath == null)
                    applicationNamePath = manufacturerPath.CreateSubdirectory(Host.ApplicationName);
                DirectoryInfo deviceDataPath = applicationNamePath.GetDirectories("DeviceData").FirstOrDefault();
                if (deviceDataPath == null)
                    deviceDataPath = applicationNamePath.CreateSubdirectory("DeviceData");
                string subDirectory = DateTimeHelper.ConvertToSortableDateString(DateTime.Now);
                DirectoryInfo path = Directory.CreateDirectory(Path.Combine(deviceDataPath.FullName, subDirectory));
                return path;
            }
        }

        /// <summary>Adds a device and restores the contents of a .dcdtm file.</summary>
        /// <returns>Instance of the DTM that was added told FDT Frame. Instance will be null if the user cancels.</returns>
        /// <exception cref="FdtException">The .dcdtm file could not be restored.</exception>
        public IFdtNetworkTopologyNodeDtm AddAndRestore()
        {
            try
            {
                // Save and restore stay disabled while the browser dialog and the restore run. The
                // finally block turns them back on on every path, including cancel and exceptions.
                DisableSaveRestore();

                DirectoryInfo defaultPath = DefaultDtmInstanceDataPath;

                // Create filter parameter for file browser dialog
                FcDtmFilterParameter dtmFilterParameter = CreateDtmFilterParameterForChildren();
                Services.FcDtmFileCompareServiceAgent fcDtmFileCompareService = new Services.FcDtmFileCompareServiceAgent();
                // This call sits outside the inner try, so exceptions from the dialog propagate as
                // they are and are not wrapped in FdtException.
                FileDialogResult fileDialogResult = Host.FdtUserInterface.DisplayFcDtmFileBrowserDialog(defaultPath, dtmFilterParameter, fcDtmFileCompareService);

                try
                {
                    // A cancelled dialog returns null rather than throwing. The finally block
                    // still re-enables save and restore.
                    if (fileDialogResult.ResultMessage != ResultMessage.Open)
                        return null;

                    return AddAndRestoreFile(fileDialogResult.FileInfo);
                }
                catch (System.Exception ex)
                {
                    // Only failures of the restore step itself are reported as
                    // CouldNotRestoreTheDtmDataset.
                    throw new FdtException(Resources.CouldNotRestoreTheDtmDataset, ex);
                }
            }
            finally
            {
                EnableSaveRestore();
            }
        }

        /// <summary>Adds a DTM to this node and returns it.</summary>
        /// <returns>Instance of the DTM that was added told FDT Frame. Instance will be null if the user cancels.</returns>
        public IFdtNetworkTopologyNodeDtm AddDtm()
        {
            // The gateway/device limit is checked before the user is asked to choose a channel, so
            // no channel selection is shown when the limit is already reached.
            NetworkTopology.CheckForGatewayAndDeviceDtmLimit(true);

            IFdtNetworkTopologyNodeCommChannel commChannel = SelectOneChannel();
            // SelectOneChannel returning null, for example when the user cancels, makes this
            // method return null without adding anything.
            if (commChannel != null)
                return commChannel.AddDtm();
            return null;
        }

        /// <summary>
        /// Adds a DTM to this node and returns it. The DTM device type
        /// of the added DTM is the one specified by the dtmDeviceTypeInfo parameter.
        /// </summary>
        /// <returns>DTM that was added.</returns>
        public IFdtNetworkTopologyNodeDtm AddDtm(IDtmDeviceTypeInfo dtmDeviceTypeInfo)
        {
            NetworkTopology.CheckForGatewayAndDeviceDtmLimit(true);

            IFdtNetworkTopologyNodeCommChannel commChannel = SelectOneChannel();
            if (commChannel != null)
                return commChannel.AddDtm(dtmDeviceTypeInfo);
            return null;
        }

        /// <summary>Cancels the current operation.</summary>
        /// <returns>true if cancellation is supported by the DTM and needed otherwise false.</returns>
        public bool CancelOperation()
        {
            bool result = false;
            try
            {
                // Call only cancel operation when Dtm is online
                if (IsOnline == true)
                    result = ((IProxyBaseOnline)DtmProxy.RuntimeDtmProxy).CancelOperation();
            }
            catch (OEMFDTContainer.Runtime.Exceptions.RuntimeFrameException rte)
            {
                // Ignore unsupported exceptions, other exceptions return in result = false
                if (Logger.IsDebugEnabled == true)
                {
                    string message = ExceptionHelper.BuildExceptionMessage(Resources.FailedToCancelAction, rte);
                    Logger.Debug(message);
                }
            }

            return result;
        }

        /// <summary>Closes this DTM.</summary>
        public void CloseDtm()
        {
            // The same lock as OpenDtm, so opening and closing cannot interleave and leave a
            // half-initialised or half-released proxy.
            lock (dtmProxyLock)
            {
                if (IsDtmOpen == true)
                {
                    // The host window is closed and the application lock for this DTM id is
                    // released before the proxy is disposed. The id is read from dtmProxy, so this
                    // must happen while dtmProxy is still set.
                    Host.FdtUserInterface.CloseDtmHost(this);
                    Host.FdtUserInterface.UnlockApplication(Guid.Parse(dtmProxy.DtmId));

                    dtmProxy.Dispose();

                    // Unhook events
                    dtmProxy.DtmStateChanged -= HandleDtmStateChanged;
                    // This list of unsubscriptions must match the subscriptions made in OpenDtm. A
                    // handler left hooked keeps this node reachable from the old proxy.
                    dtmProxy.DtmFunctionChanged -= HandleDtmFunctionChanged;
                    dtmProxy.DtmProgress -= HandleDtmProgress;
                    dtmProxy.DtmDownloadFinished -= HandleDtmDownloadFinished;
                    dtmProxy.DtmUploadFinished -= HandleDtmUploadFinished;
                    dtmProxy.DtmAuditTrail -= HandleDtmAuditTrail;
                    dtmProxy.DtmAuditTrailEnd -= HandleDtmAuditTrailEnd;
                    dtmProxy.DtmAuditTrailStart -= HandleDtmAuditTrailStart;
                    dtmProxy.DtmChanged -= HandleDtmChanged;
                    dtmProxy.DtmChannelFunctionChanged -= HandleDtmChannelFunctionChanged;
                    dtmProxy.DtmDeviceDataListChanged -= HandleDtmDeviceDataListChanged;
                    dtmProxy.DtmDeviceTypeInfoChanged -= HandleDtmDeviceTypeInfoChanged;
                    dtmProxy.DtmError -= HandleDtmError;
                    dtmProxy.DtmFunctionFinished -= HandleDtmFunctionFinished;
                    dtmProxy.DtmInstanceDataListChanged -= HandleDtmInstanceDataListChanged;
                    dtmProxy.DtmLockChanged -= HandleDtmLockChanged;
                    dtmProxy.DtmNavigation -= HandleDtmNavigation;
                    dtmProxy.DtmParameterChanged -= HandleDtmParameterChanged;
                    dtmProxy.DtmPrint -= HandleDtmPrint;

                    // Clearing the field marks the DTM as closed for the next OpenDtm call.
                    dtmProxy = null;
                }
            }
        }

        /// <summary>Closes the device modal browser program if it was opened via the OpenGui* methods.</summary>
        public void CloseGui()
        {
            // Does nothing when the DTM is closed. Unlike most members, it never opens the DTM.
            if (IsDtmOpen == false)
                return;

            if (DtmProxy.IsGuiOpened)
                DtmProxy.CloseGui();
        }

        /// <summary>Determines if this DTM supports a specific language.</summary>
        /// <param name="cultureInfo">Language to be checked.</param>
        /// <returns>true, if the supplied language is supported otherwise false.</returns>
        public bool DoesDtmSupportCulture(CultureInfo cultureInfo)
        {
            // Only the two-letter language code is compared, so regional variants match the same
            // entry. For example, de-AT and de-DE both match a DTM language "de".
            IEnumerable<IDtmLanguage> languages = AssignedDtmDeviceType.SupportedLanguages.Where(language => language.LanguageCode == cultureInfo.TwoLetterISOLanguageName);
            return languages.Any();
        }

        /// <summary>
        /// Creates a scan task item.
        /// Scanning is not carried out while the method returns, but the scanning <see cref="ScanTaskItem">task</see>
        /// is returned before the scan is executed, in order to let the caller have the scan task in hand. 
        /// One typical use for this is to cancel the scan via <see cref="Scanning.ScanTaskItem.Cancel"/>.
        /// </summary>
        /// <param name="silent">A value indicating whether user interaction during network scan should be disabled.</param>
        /// <returns>The <see cref="ScanTaskItem">task</see> object with which an executing search can be canceled.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public IScanTaskItem CreateScanTask(bool silent)
        {
            Scanning.ScanTaskItem scanTask = new Scanning.ScanTaskItem(Host, silent);

            // All available communication channels
            List<IFdtNetworkTopologyNodeCommChannel> commChannelsList = new List<IFdtNetworkTopologyNodeCommChannel>(CommChannels);
            ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> commChannels = new ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel>(commChannelsList);

            // If not silent, let user choose the comm channels to scan
            if (silent == false)
            {
                SelectMultipleCommChannelResult selectMultipleCommChannelResult = Host.FdtUserInterface.SelectCommChannels(
                    Resources.SelectCommChannelsToScanTitle, commChannels, commChannels, MessageButton.OkCancel, DefaultMessageButton.Second);

                // Every channel is preselected. Only an Ok result replaces the set with the user's
                // choice.
                if (selectMultipleCommChannelResult.ResultMessage == ResultMessage.Ok)
                    commChannels = selectMultipleCommChannelResult.SelectedItems;
                else
                {
                    scanTask.Cancel(); // Remember to call back so that locks in the FDT are released
                    return null; // Should not hurt, but still make sure the method does not continue by returning here
                }
            }

            // Add comm channels to scan
            foreach (IFdtNetworkTopologyNodeCommChannel commChannel in commChannels)
            {
                scanTask.AddCommChannel(commChannel);
            }

            // Return the prepared scan task
            return scanTask;
        }

        /// <summary>Download the device parameters settings for this DTM (must be online).</summary>
        /// <returns>true if the download succeeds, otherwise false.</returns>
        public bool Download()
        {
            try
            {
                // Download needs an online device, so it tries to connect in Data mode first. A
                // failed connect throws and ends up in the catch below.
                if (IsOnline == false)
                    GoOnline(ConnectMode.Data);

                // If the device is still offline after the attempt, false is returned before the
                // application is locked.
                if (IsOnline == false)
                    return false; // Could not get device online for some reason.

                // Wait for device configuration progressbar to close, before showing new progress bar.
                Host.UserInterface.WaitWhileTrueAndDoEvents(() => ProgressItem != null, TimeSpan.FromSeconds(5));

                // The application is locked under this DTM's id before the parameters are written.
                // On success the lock is left in place here. Only the catch below releases it.
                Host.FdtUserInterface.LockApplication(Resources.WritingToDevice, Guid.Parse(DtmProxy.DtmId));
                DtmProxy.DownloadParameters();
                return true;
            }

            // Pass frame exception as inner exception of FDT exception
            catch (System.Exception rfd)
            {
                if (Logger.IsDebugEnabled == true)
                {
                    string message = ExceptionHelper.BuildExceptionMessage(Resources.FailedToDownloadParameters, rfd);
                    Logger.Debug(message);
                }

                // Releases the lock taken above so that a failed download does not leave the
                // application locked.
                Host.FdtUserInterface.UnlockApplication(Guid.Parse(DtmProxy.DtmId));
                throw new FdtException(Resources.FailedToDownloadParameters, rfd);
            }
        }

        /// <summary>Executes a built in command function.</summary>
        /// <param name="commandFunction">Command function to be executed.</param>
        /// <param name="functionParameters">Function arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed. Suppression is OK here.")]
        public void ExecuteCommandFunction(CommandFunction commandFunction, FdtList<FunctionArgument> functionParameters)
        {
            try
            {
                if (IsDtmOpen == false)
                    OpenDtm();
                // A null command function is ignored silently, without an exception.
                if (DtmProxy != null && commandFunction != null)
                    DtmProxy.ExecuteCommandFunction(commandFunction, functionParameters);
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotExecuteFunction, ex);
            }
        }

        /// <summary>Command function to be executed.</summary>
        /// <param name="functionId">Function id..</param>
        /// <param name="label">Function label.</param>
        /// <param name="enabled">true to activate the function;otherwise false.</param>
        /// <param name="hidden">true to hide the function;otherwise false.</param>
        /// <returns>true if the method returns successfully otherwise false.</returns>
        public bool ExecuteFunction(int functionId, string label, bool enabled, bool hidden)
        {
            try
            {
                // This overload does not open the DTM. It returns false when the DTM is not open,
                // and it passes no function arguments.
                if (DtmProxy != null)
                    DtmProxy.ExecuteCommandFunction(new CommandFunction(functionId, label, enabled, hidden), null);
                else
                    return false;

                return true;
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotExecuteFunction, ex);
            }
        }

        /// <summary>Executes a method or CleanUp function.</summary>
        /// <param name="functionItem">Method to be executed.</param>
        public void ExecuteFunction(FunctionItem functionItem)
        {
            try
            {
                if (IsDtmOpen == false)
                    OpenDtm();
                // A null function item is ignored silently.
                if (DtmProxy != null && functionItem != null)
                    DtmProxy.ExecuteFunction(functionItem);
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotExecuteFunction, ex);
            }
        }

        /// <summary>Exports DTM data.</summary>
        /// <returns>Exported DTM (<see cref="DtmNode"/>).</returns>
        public DtmNode Export()
        {
            return FdtProject.RuntimeFrameProject.DTMs.ExportDTM(RuntimeFrameDtmTopologyNode.NodeID);
        }

        /// <summary>Gets the channel with the specified channel id, or null if this DTM has no such channel.</summary>
        /// <param name="channelId">The channel id of the channel to get.</param>
        /// <returns>The channel with the specified id, or null if no such channel was found.</returns>
        public IFdtNetworkTopologyNodeCommChannel FindChannel(string channelId)
        {
            // Channel ids are compared ordinally and case-sensitively. If several channels share
            // an id, the first one is returned.
            IEnumerable<IFdtNetworkTopologyNodeCommChannel> tempResult = CommChannels.Where(cc => cc.ChannelId.Equals(channelId, StringComparison.Ordinal));
            IFdtNetworkTopologyNodeCommChannel result = tempResult.FirstOrDefault();
            return result;
        }

        /// <summary>Gets the device address of the device connected for a certain protocol id.</summary>
        /// <param name="protocolId">The protocol id from the FDT specification Appendix A.</param>
        /// <returns>The current bus address in a format which is understandable by the frame for a actual bus node or empty string if not yet set.</returns>
        public string GetDeviceAddressAsString(Guid protocolId)
        {
            return runtimeFrameDtmListItem.GetDeviceAddressAsString(protocolId);
        }

        /// <summary>
        /// Gets the command text for the specified command.
        /// The text may be translatable, so make sure that the command text is translated
        /// to the language set for the user interface (getting the command text in the
        /// language is done prior to creating the command.
        /// The argument applicationId holds the command id (defined by the PortalCommandIds class).
        /// Example: if the command text is "Download parameteres" this should be the returned message.
        /// </summary>
        /// <param name="applicationId">The application defined command id.</param>
        /// <returns>The command text.</returns>
        public string GetCommandText(string applicationId)
        {
            // The resource key is the command id with "Text" appended. When no such resource
            // exists, the command id itself is returned as the text.
            TranslatableString commandText = new TranslatableString(applicationId + "Text", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            string text = commandText.ToString();
            if (text == commandText.MissingString)
                return applicationId;
            return text;
        }

        /// <summary>
        /// Gets the command description for the specified command.
        /// The text may be translatable, so make sure that the command description
        /// is translated to the language set for the user interface (getting the command 
        /// description is done prior to creating the command.
        /// The argument applicationId holds the command id (defined by the PortalCommandIds class).
        /// The description should contain a textual description of what the command does
        /// it may also contain a speak of how complicated it is to execute. 
        /// Example: "This may take a while" or "The device parameters must be saved to device".
        /// </summary>
        /// <param name="applicationId">The application defined command id.</param>
        /// <returns>The command description.</returns>
        public string GetCommandDescription(string applicationId)
        {
            // The resource key is the command id with "Description" appended. It falls back to the
            // command id in the same way as GetCommandText.
            TranslatableString commandDescription = new TranslatableString(applicationId + "Description", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            string text = commandDescription.ToString();
            if (text == commandDescription.MissingString)
                return applicationId;
            return text;
        }

        /// <summary>Gets historical physical device identifications if such exists otherwise empty list.</summary>
        /// <param name="relevantDate">The date of giving relevance.</param>
        /// <param name="numberOfSets">The number of sets to return.</param>
        /// <returns>A list of physical device identifications where the first set has the closest date to the relevant date.</returns>
        public ReadOnlyCollection<IPhysicalDeviceIdentification> GetHistoricalPhysicalDeviceIdentifications(DateTime relevantDate, int numberOfSets)
        {
            return Host.FdtProjectManager.GetHistoricalPhysicalDeviceIdentifications(this, relevantDate, numberOfSets);
        }

        /// <summary>
        /// Gets the bus address of the device connected if DTM has specifically defined "protocolId" to be "Custom" and not typically coded in the FDT specification Appendix A.
        /// </summary>
        /// <param name="protocolId">The protocol id from the FDT specification Appendix A must be "Custom".</param>
        /// <returns>The current bus address in a format which is understandable by the frame for a actual bus node or empty string if other protocolId than "Custom" was supplied.</returns>
        public string GetCustomBusAddress(Guid protocolId)
        {
            if (IsDtmOpen == false)
                OpenDtm();
            return DtmProxy.GetCustomBusAddress(protocolId);
        }

        /// <summary>Gets a document based on an XSLT style sheet and the XML data of a DTM</summary>
        /// <param name="reportId">Defines the report to be generated if a DTM supports more than one report identified by a unique numeric value.</param>
        /// <param name="directoryPath">Only if the script generates information this is the path to where the script generated information is located.</param>
        /// <returns>Hyper Text Markup Language as Unicode, if "EmbedCharSetEncodingInDocument" was set to true in the requestsettings for the report.</returns>
        public string GetReport(int reportId, Uri directoryPath)
        {
            if (IsDtmOpen == false)
                OpenDtm();
            return DtmProxy.GetReport(reportId, directoryPath);
        }

        /// <summary>Gets a document based on an XSLT style sheet and the XML data of a DTM</summary>
        /// <param name="reportId">Defines the report to be generated if a DTM supports more than one report identified by a unique numeric value.</param>
        /// <param name="directoryPath">This is the path to where the script generated information is located.</param>
        /// <param name="styleSheet">An XSLT script to perform the report.</param>
        /// <returns>Hyper Text Markup Language as Unicode, if "EmbedCharSetEncodingInDocument" was set to true in the requestsettings for the report.</returns>
        public string GetReport(int reportId, Uri directoryPath, string styleSheet)
        {
            if (IsDtmOpen == false)
                OpenDtm();
            return DtmProxy.GetReport(reportId, directoryPath, styleSheet);
        }

        /// <summary>Goes offline using the current comm channel settings.</summary>
        /// <param name="force">if set to <c>true</c>, a disabled overruling FDT Frame is ignored and the communication is aborted.</param>
        public void GoOffline(bool force)
        {
            try
            {
                // Going offline does nothing when the DTM is closed. It is not opened just to
                // disconnect.
                if (IsDtmOpen == false)
                    return;
                DtmProxy.GoOffline(force);
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotGoOffline, ex);
            }
        }

        /// <summary>Goes online using the current comm channel settings.</summary>
        /// <param name="connectMode">Online connect mode.</param>
        public void GoOnline(ConnectMode connectMode)
        {
            try
            {
                // Going online opens the DTM first if needed, so a closed DTM can be taken
                // straight online.
                if (IsDtmOpen == false)
                    OpenDtm();
                DtmProxy.GoOnline(connectMode);
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotGoOnline, ex);
            }
        }

        /// <summary>Goes online using the current comm channel settings.</summary>
        /// <param name="connectMode">Online connect mode.</param>
        /// <param name="parentNodeId">
        /// The id of the parent topology node.
        /// This is an internal identifier for this node. Its content is defined by the DTM. String value may be null.
        /// </param>
        public void GoOnline(ConnectMode connectMode, string parentNodeId)
        {
            try
            {
                if (IsDtmOpen == false)
                    OpenDtm();
                DtmProxy.GoOnline(connectMode, parentNodeId);
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotGoOnline, ex);
            }
        }

        /// <summary>Opens this DTM.</summary>
        /// <returns>A DtmProxy object.</returns>
        public IDtmProxy OpenDtm()
        {
            // The lock makes opening idempotent under concurrency: only one caller creates the
            // proxy, and later callers get the same instance.
            lock (dtmProxyLock)
            {
                if (IsDtmOpen == false)
                {
                    // The runtime DTM is opened through the frame list item and wrapped by the
                    // factory. Events are hooked right after, so no state change raised later is
                    // missed.
                    dtmProxy = Host.WrapperFactory.CreateDtmProxy(this, RuntimeFrameDtmListItem.OpenDTM());

                    // Hook events
                    dtmProxy.DtmStateChanged += HandleDtmStateChanged;
                    dtmProxy.DtmFunctionChanged += HandleDtmFunctionChanged;
                    dtmProxy.DtmProgress += HandleDtmProgress;
                    dtmProxy.DtmDownloadFinished += HandleDtmDownloadFinished;
                    dtmProxy.DtmUploadFinished += HandleDtmUploadFinished;
                    dtmProxy.DtmAuditTrail += HandleDtmAuditTrail;
                    dtmProxy.DtmAuditTrailEnd += HandleDtmAuditTrailEnd;
                    dtmProxy.DtmAuditTrailStart += HandleDtmAuditTrailStart;
                    dtmProxy.DtmChanged += HandleDtmChanged;
                    dtmProxy.DtmChannelFunctionChanged += HandleDtmChannelFunctionChanged;
                    dtmProxy.DtmDeviceDataListChanged += HandleDtmDeviceDataListChanged;
                    dtmProxy.DtmDeviceTypeInfoChanged += HandleDtmDeviceTypeInfoChanged;
                    dtmProxy.DtmError += HandleDtmError;
                    dtmProxy.DtmFunctionFinished += HandleDtmFunctionFinished;
                    dtmProxy.DtmInstanceDataListChanged += HandleDtmInstanceDataListChanged;
                    dtmProxy.DtmLockChanged += HandleDtmLockChanged;
                    dtmProxy.DtmNavigation += HandleDtmNavigation;
                    dtmProxy.DtmParameterChanged += HandleDtmParameterChanged;
                    dtmProxy.DtmPrint += HandleDtmPrint;

                    // Listeners are told about the initial state once, when the proxy is created.
                    // Repeated OpenDtm calls on an open DTM do not raise it again.
                    OnDtmStateChanged(new DtmStateEventArgs(this, dtmProxy, dtmProxy.DtmState));
                }
            }

            // Returned outside the lock, so a concurrent CloseDtm may already have cleared the
            // field by the time the caller uses it.
            return dtmProxy;
        }
        /// <summary>Opens the device modal browser program.</summary>
        /// <returns>true is successful otherwise false.</returns>
        public bool OpenGui()
        {
            if (IsDtmOpen == false)
                OpenDtm();

            // When the DTM has no default function, the DTM host window is opened before the GUI
            // is requested.
            if (((IProxyBaseFunctions)DtmProxy.RuntimeDtmProxy).DefaultFunctionId == null)
            {
                FdtProject.FdtContainer.Host.FdtUserInterface.OpenDtmHost(this);
            }

            try
            {
                bool result = DtmProxy.OpenGui();
                return result;
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotOpenDtmGui, ex);
            }
        }

        /// <summary>Opens the device modal browser program.</summary>
        /// <param name="applicationId">The requested id of the GUI must be one of the Ids specified by the GuiApplicationType enumeration in the FdtConstants.</param>
        /// <returns>true is successful otherwise false.</returns>
        public bool OpenGui(global::Fdt.Dtm.Functions.ApplicationId applicationId)
        {
            if (IsDtmOpen == false)
                OpenDtm();
            try
            {
                bool result = DtmProxy.OpenGui(applicationId);
                return result;
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotOpenDtmGui, ex);
            }
        }

        /// <summary>Opens the device modal browser program.</summary>
        /// <param name="modal">Defines if device modal browser is open as modal.</param>
        /// <returns>true is successful otherwise false.</returns>
        public bool OpenGui(bool modal)
        {
            if (IsDtmOpen == false)
                OpenDtm();
            try
            {
                bool result = DtmProxy.OpenGui(modal);
                return result;
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotOpenDtmGui, ex);
            }
        }

        /// <summary>Opens the device modal browser program.</summary>
        /// <param name="applicationId">The requested application name for the GUI.</param>
        /// <param name="modal">Defines if device modal browser is open as modal.</param>
        /// <returns>true is successful otherwise false.</returns>
        public bool OpenGui(global::Fdt.Dtm.Functions.ApplicationId applicationId, bool modal)
        {
            if (IsDtmOpen == false)
                OpenDtm();
            try
            {
                bool result = DtmProxy.OpenGui(applicationId, modal);
                return result;
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotOpenDtmGui, ex);
            }
        }

        /// <summary>Prepares for shutdown of the node and its children.</summary>
        /// <param name="force">if set to <c>true</c> then the shutdown should not be cancellable.</param>
        /// <returns>
        /// The method returns false if shuttingdown should be cancelled (see <see cref="RoutedCancelEventArgs"/>.
        /// </returns>
        public override bool PrepareForShutdown(bool force)
        {
            // Remove comm channels
            foreach (IFdtNetworkTopologyNodeCommChannel commChannel in CommChannels)
            {
                // Child channels are shut down and removed from the topology before this DTM is
                // closed, because they depend on it.
                commChannel.PrepareForShutdown(force);
                NetworkTopology.RemoveNode(commChannel);
            }

            // Remove process channels
            foreach (IFdtNetworkTopologyNodeProcessChannel processChannel in ProcessChannels)
            {
                processChannel.PrepareForShutdown(force);
                NetworkTopology.RemoveNode(processChannel);
            }

            // Close GUI if open and dispose proxy.
            try
            {
                // A DTMActiveXDisposeException while closing the GUI is only logged, so shutdown
                // continues. Other exceptions end the shutdown here.
                CloseGui();
            }
            catch (OEMFDTContainer.Runtime.Exceptions.DTMActiveXDisposeException dtmActiveXDisposeException)
            {
                if (Logger.IsErrorEnabled == true)
                {
                    string message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotCloseGuiWhilePreparingForShutdownOfProject, dtmActiveXDisposeException);
                    Logger.Error(message);
                }
            }

            // Goes offline before the proxy is closed. Exceptions from going offline are not
            // caught and stop the shutdown.
            GoOffline(force);

            if (IsDtmOpen == true)
                CloseDtm();

            // Call base class
            if (base.PrepareForShutdown(force) == false)
                return false;

            return true;
        }

        /// <summary>Prints the DTM information.</summary>
        /// <returns>Interface to control and format the printout.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public IPrintProjectFormatter Print()
        {
            try
            {
                if (IsDtmOpen == false)
                    OpenDtm();

                // The printout contains only this node, with the node name as the document title.
                LANLAVAN.BRAMENO.Fdt.Print.PrintProject printProject = new LANLAVAN.BRAMENO.Fdt.Print.PrintProject(FdtProject) { DocumentTitle = Name };
                printProject.AddPrintNode(new LANLAVAN.BRAMENO.Fdt.Print.PrintNode(this, printProject));

                LANLAVAN.BRAMENO.Fdt.Print.PrintProjectFormatterHtml printProjectFormatterHtml = new LANLAVAN.BRAMENO.Fdt.Print.PrintProjectFormatterHtml(Host, printProject);
                // Formatting is started before returning. The caller receives the formatter and is
                // responsible for disposing it.
                printProjectFormatterHtml.Start();
                return printProjectFormatterHtml;
            }
            catch (System.Exception ex)
            {
                if (Logger.IsDebugEnabled == true)
                {
                    string message = ExceptionHelper.BuildExceptionMessage(Resources.FailedToPrintInformation, ex);
                    Logger.Debug(message);
                }

                throw new FdtException(Resources.FailedToPrintInformation, ex);
            }
        }

        #endregion
    }
}
