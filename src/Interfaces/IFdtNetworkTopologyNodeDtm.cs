namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.XPath;
    using OEMFDTContainer.Runtime;
    using LANLAVAN.BRAMENO.Progress;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using LANLAVAN.BRAMENO.Fdt.EventArguments;
    using global::Fdt;
    using global::Fdt.Dtm;
    using global::Fdt.Dtm.Functions;
    using global::Fdt.Dtm.Reporting;

    /// <summary>
    /// A node of the network topology that holds a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeDtm : IFdtNetworkTopologyNode, LANLAVAN.BRAMENO.Progress.IProgressProvider, IReportError
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the name of the node.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the path of channels from the Host PC to the node.
        /// </summary>
        string CommunicationPath { get; }

        /// <summary>
        /// Gets the tag of the device.
        /// </summary>
        string Tag { get; set; }

        /// <summary>
        /// Gets a value indicating whether the DTM is online.
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Gets the bus address of the device.
        /// </summary>
        string BusAddress { get; set; }

        /// <summary>
        /// Gets the serial number of the device.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets the device type assigned to the DTM.
        /// </summary>
        IDtmDeviceTypeInfo AssignedDtmDeviceType { get; }

        /// <summary>
        /// Gets the DTM's parameters as XML.
        /// </summary>
        System.Xml.XPath.IXPathNavigable DtmParameters { get; }

        /// <summary>
        /// Gets or sets the DTM's parameters as XML text.
        /// </summary>
        string DtmParametersString { get; set; }

        /// <summary>
        /// Gets the DTM id.
        /// </summary>
        string DtmId { get; }

        /// <summary>
        /// Gets the type information of the DTM.
        /// </summary>
        IDtmTypeInfoProvider DtmTypeInfo { get; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the project.
        /// </summary>
        IFdtProject FdtProject { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM is open.
        /// </summary>
        bool IsDtmOpen { get; }

        /// <summary>
        /// Gets the network topology.
        /// </summary>
        IFdtNetworkTopology NetworkTopology { get; }

        /// <summary>
        /// Closes the DTM's user interface.
        /// </summary>
        void CloseGui();

        /// <summary>
        /// Downloads the DTM's data set to the device.
        /// </summary>
        bool Download();

        /// <summary>
        /// Goes offline.
        /// </summary>
        /// <param name="force">True to go offline even if the DTM refuses.</param>
        void GoOffline(bool force);

        /// <summary>
        /// Opens the DTM.
        /// </summary>
        IDtmProxy OpenDtm();

        /// <summary>
        /// Saves the DTM's data set.
        /// </summary>
        void SaveDtm();

        /// <summary>
        /// Gets the proxy of the DTM.
        /// </summary>
        IDtmProxy DtmProxy { get; }

        /// <summary>
        /// Lets the DTM write a report into a folder.
        /// </summary>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="directoryPath">The folder.</param>
        /// <returns>The answer of the DTM.</returns>
        string GetReport(int reportId, Uri directoryPath);

        /// <summary>
        /// Lets the DTM write a report into a folder, transformed by a style sheet.
        /// </summary>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="directoryPath">The folder.</param>
        /// <param name="styleSheet">The XSL style sheet.</param>
        /// <returns>The answer of the DTM.</returns>
        string GetReport(int reportId, Uri directoryPath, string styleSheet);

        /// <summary>
        /// Gets the FDT version the DTM supports.
        /// </summary>
        FDTVersion FdtVersion { get; }

        /// <summary>
        /// Gets whether the DTM is busy.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Stores the identification of the physical device read now in the history of the DTM node.
        /// </summary>
        void UpdatePhysicalDeviceIdentificationSet(ReadOnlyCollection<IDeviceIdentificationItem> currentPhysicalDeviceIdentifications);

        /// <summary>
        /// Sets the bus address of the protocol.
        /// </summary>
        void SetProtocolSpecificBusAddress(string protocolId, string newAddress);

        /// <summary>
        /// Writes the protocol specific communication parameters of a found device.
        /// </summary>
        void SetProtocolSpecificCommParameters(IScanResultItem scanResultItem);

        /// <summary>
        /// Uploads the parameters from the device.
        /// </summary>
        bool Upload();

        /// <summary>
        /// Raised on DTM audit trail.
        /// </summary>
        event EventHandler<DtmAuditTrailEventArgs> DtmAuditTrail;

        /// <summary>
        /// Raised on DTM audit trail end.
        /// </summary>
        event EventHandler<DtmAuditTrailEndEventArgs> DtmAuditTrailEnd;

        /// <summary>
        /// Raised on DTM audit trail start.
        /// </summary>
        event EventHandler<DtmAuditTrailStartEventArgs> DtmAuditTrailStart;

        /// <summary>
        /// Raised on DTM changed.
        /// </summary>
        event EventHandler<DtmChangedEventArgs> DtmChanged;

        /// <summary>
        /// Raised on DTM channel function changed.
        /// </summary>
        event EventHandler<DtmChannelFunctionChangedEventArgs> DtmChannelFunctionChanged;

        /// <summary>
        /// Raised on DTM device data list changed.
        /// </summary>
        event EventHandler<DtmDeviceDataListChangedEventArgs> DtmDeviceDataListChanged;

        /// <summary>
        /// Raised on DTM device type info changed.
        /// </summary>
        event EventHandler<DtmDeviceTypeInfoChangedEventArgs> DtmDeviceTypeInfoChanged;

        /// <summary>
        /// Raised on DTM download finished.
        /// </summary>
        event EventHandler<DtmDownloadFinishedEventArgs> DtmDownloadFinished;

        /// <summary>
        /// Raised on DTM error.
        /// </summary>
        event EventHandler<DtmErrorEventArgs> DtmError;

        /// <summary>
        /// Raised on DTM function changed.
        /// </summary>
        event EventHandler<DtmFunctionChangedEventArgs> DtmFunctionChanged;

        /// <summary>
        /// Raised on DTM function finished.
        /// </summary>
        event EventHandler<DtmFunctionFinishedEventArgs> DtmFunctionFinished;

        /// <summary>
        /// Raised on DTM instance data list changed.
        /// </summary>
        event EventHandler<DtmInstanceDataListChangedEventArgs> DtmInstanceDataListChanged;

        /// <summary>
        /// Raised on DTM lock changed.
        /// </summary>
        event EventHandler<DtmLockChangedEventArgs> DtmLockChanged;

        /// <summary>
        ///     Navigation event.
        /// </summary>
        event EventHandler<DtmNavigationEventArgs> DtmNavigation;

        /// <summary>
        ///     Event raised after changing parameters by the DTM.
        /// </summary>
        event EventHandler<DtmParameterChangedEventArgs> DtmParameterChanged;

        /// <summary>
        ///     Print event.
        /// </summary>
        event EventHandler<DtmPrintEventArgs> DtmPrint;

        /// <summary>
        ///     Progress event raised by the DTM.
        /// </summary>
        event EventHandler<DtmProgressEventArgs> DtmProgress;

        /// <summary>
        ///     DTM state event, triggered whenever a state change is being
        ///     detected.
        /// </summary>
        event EventHandler<DtmStateEventArgs> DtmStateChanged;

        /// <summary>
        ///     Event raised when an upload has been finished.
        /// </summary>
        event EventHandler<DtmUploadFinishedEventArgs> DtmUploadFinished;

        /// <summary>
        ///     The DTM's <see cref="ProgressItem"/> has changed.
        /// </summary>
        event EventHandler ProgressItemChanged;

        /// <summary>
        ///     Gets the <see cref="ReportInfo"/> object.
        /// </summary>
        ReportInfo AvailableReports { get; }

        /// <summary>
        ///     Gets the blocks.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeBlock> Blocks { get; }

        /// <summary>
        ///     Gets the children DTMs of communication
        ///     channels.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtm> ChildDtms { get; }

        /// <summary>
        ///     Gets the communication channels associated with that particular
        ///     DTM.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeCommChannel> CommChannels { get; }

        /// <summary>
        ///     Gets the <see cref="IPhysicalDeviceIdentification"/> containing the
        ///     latest device identification information.
        /// </summary>
        IPhysicalDeviceIdentification CurrentPhysicalDeviceIdentification { get; }

        /// <summary>
        ///     Gets the default function id.
        /// </summary>
        string DefaultFunctionId { get; }

        /// <summary>
        ///     Gets the device DTMs.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtmDevice> DeviceDtms { get; }

        /// <summary>
        /// Gets the device icon.
        /// </summary>
        Icon DeviceIcon { get; }

        /// <summary>
        ///     Gets the <see cref="FunctionInfo"/> object.
        /// </summary>
        FunctionInfo DtmFunctions { get; }

        /// <summary>
        ///     Gets the process id of the DTM process or a DTM dependent
        ///     unique id.
        /// </summary>
        int DtmProcessId { get; }

        /// <summary>
        ///     Gets the DTM's current state.
        /// </summary>
        DtmState DtmState { get; }

        /// <summary>
        ///     Gets the gateway DTMs.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtmGateway> GatewayDtms { get; }

        /// <summary>
        ///     Gets a value indicating whether the host system contains blocks.
        /// </summary>
        bool HasBlocks { get; }

        /// <summary>
        ///     Gets a value indicating whether the host system contains
        ///     communication channels.
        /// </summary>
        bool HasCommChannels { get; }

        /// <summary>
        ///     Gets a value indicating whether the host system contains
        ///     modules.
        /// </summary>
        bool HasModules { get; }

        /// <summary>
        ///     Gets or sets a value indicating whether the device identification
        ///     area should be hidden on user interface functions invoked by the
        ///     DTM.
        /// </summary>
        bool HideIdentificationAreaOnUIFunctions { get; set; }

        /// <summary>
        ///     Gets a value indicating whether GUI is being displayed.
        /// </summary>
        bool IsGuiOpened { get; }

        /// <summary>
        ///     Gets a collection of <see cref="IMatchingDtmDeviceType"/> that
        ///     possibly match with the physical registered device - which
        ///     was previously identified.
        ///     Ordered by best match.
        /// </summary>
        ReadOnlyCollection<IMatchingDtmDeviceType> MatchingDeviceTypes { get; }

        /// <summary>
        ///     Gets the collection of <see cref="PhysicalDeviceIdentification"/> associated with that
        ///     particular device DTM.
        /// </summary>
        ReadOnlyCollection<IPhysicalDeviceIdentification> PhysicalDeviceIdentifications { get; }

        /// <summary>
        ///     Gets the object which offers access to the progress monitoring and control.
        /// </summary>
        IProgressItem ProgressItem { get; }

        /// <summary>
        ///     Gets runtimeformes DTM list item.
        /// </summary>
        IDTMListItem RuntimeFrameDtmListItem { get; }

        /// <summary>Gets the serial number identification of the device.</summary>
        IDeviceIdentificationItem SerialNumberIdentification { get; }

        /// <summary>Gets a value indicating whether the device in this DTM supports hardware scan for device recognition.</summary>
        bool SupportsHardwareScan { get; }

        /// <summary>Adds a device and restores the contents of a .dcdtm file.</summary>
        /// <returns>Instance of the DTM that was added told FDT Frame. Instance will be null if the user cancels.</returns>
        /// <exception cref="FdtException">The .dcdtm file could not be restored.</exception>
        IFdtNetworkTopologyNodeDtm AddAndRestore();

        /// <summary>Adds a DTM to this node and returns it.</summary>
        /// <returns>Instance of the DTM that was added told FDT Frame. Instance will be null if the user cancels.</returns>
        IFdtNetworkTopologyNodeDtm AddDtm();

        /// <summary>
        /// Adds a DTM to this node and returns it. The DTM device type
        /// of the added DTM is the one specified by the dtmDeviceTypeInfo parameter.
        /// </summary>
        /// <returns>DTM that was added.</returns>
        IFdtNetworkTopologyNodeDtm AddDtm(IDtmDeviceTypeInfo dtmDeviceTypeInfo);

        /// <summary>Cancels the current operation.</summary>
        /// <returns>true if cancellation is supported by the DTM and needed otherwise false.</returns>
        bool CancelOperation();

        /// <summary>Determines if this DTM supports a specific language.</summary>
        /// <param name="cultureInfo">Language to be checked.</param>
        /// <returns>true, if the supplied language is supported otherwise false.</returns>
        bool DoesDtmSupportCulture(CultureInfo cultureInfo);

        /// <summary>Executes a built in command function.</summary>
        /// <param name="commandFunction">Command function to be executed.</param>
        /// <param name="functionParameters">Function arguments.</param>
        void ExecuteCommandFunction(CommandFunction commandFunction, FdtList<FunctionArgument> functionParameters);

        /// <summary>Command function to be executed.</summary>
        /// <param name="functionId">Function id..</param>
        /// <param name="label">Function label.</param>
        /// <param name="enabled">true to activate the function;otherwise false.</param>
        /// <param name="hidden">true to hide the function;otherwise false.</param>
        /// <returns>true if the method returns successfully otherwise false.</returns>
        bool ExecuteFunction(int functionId, string label, bool enabled, bool hidden);

        /// <summary>Executes a method or CleanUp function.</summary>
        /// <param name="functionItem">Method to be executed.</param>
        void ExecuteFunction(FunctionItem functionItem);

        /// <summary>Gets the device address of the device connected for a certain protocol id.</summary>
        /// <param name="protocolId">The protocol id from the FDT specification Appendix A.</param>
        /// <returns>The current bus address in a format which is understandable by the frame for a actual bus node or empty string if not yet set.</returns>
        string GetDeviceAddressAsString(Guid protocolId);

        /// <summary>Gets historical physical device identifications if such exists otherwise empty list.</summary>
        /// <param name="relevantDate">The date of giving relevance.</param>
        /// <param name="numberOfSets">The number of sets to return.</param>
        /// <returns>A list of physical device identifications where the first set has the closest date to the relevant date.</returns>
        ReadOnlyCollection<IPhysicalDeviceIdentification> GetHistoricalPhysicalDeviceIdentifications(DateTime relevantDate, int numberOfSets);

        /// <summary>
        /// Gets the bus address of the device connected if DTM has specifically defined "protocolId" to be "Custom" and not typically coded in the FDT specification Appendix A.
        /// </summary>
        /// <param name="protocolId">The protocol id from the FDT specification Appendix A must be "Custom".</param>
        /// <returns>The current bus address in a format which is understandable by the frame for a actual bus node or empty string if other protocolId than "Custom" was supplied.</returns>
        string GetCustomBusAddress(Guid protocolId);

        /// <summary>Goes online using the current comm channel settings.</summary>
        /// <param name="connectMode">Online connect mode.</param>
        void GoOnline(ConnectMode connectMode);

        /// <summary>Goes online using the current comm channel settings.</summary>
        /// <param name="connectMode">Online connect mode.</param>
        /// <param name="parentNodeId">
        /// The id of the parent topology node.
        /// This is an internal identifier for this node. Its content is defined by the DTM. String value may be null.
        /// </param>
        void GoOnline(ConnectMode connectMode, string parentNodeId);

        /// <summary>Opens the device modal browser program.</summary>
        /// <returns>true is successful otherwise false.</returns>
        bool OpenGui();

        /// <summary>Opens the device modal browser program.</summary>
        /// <param name="applicationId">The requested id of the GUI must be one of the Ids specified by the GuiApplicationType enumeration in the FdtConstants.</param>
        /// <returns>true is successful otherwise false.</returns>
        bool OpenGui(global::Fdt.Dtm.Functions.ApplicationId applicationId);

        /// <summary>Opens the device modal browser program.</summary>
        /// <param name="modal">Defines if device modal browser is open as modal.</param>
        /// <returns>true is successful otherwise false.</returns>
        bool OpenGui(bool modal);

        /// <summary>Opens the device modal browser program.</summary>
        /// <param name="applicationId">The requested application name for the GUI.</param>
        /// <param name="modal">Defines if device modal browser is open as modal.</param>
        /// <returns>true is successful otherwise false.</returns>
        bool OpenGui(global::Fdt.Dtm.Functions.ApplicationId applicationId, bool modal);

        /// <summary>
        /// Remove(bool ask, bool validate remove, bool forced.
        /// </summary>
        void Remove(bool ask, bool validateRemove, bool forced);

        /// <summary>
        /// Reports the error.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="ex">The ex.</param>
        void ReportError(string description, System.Exception ex);

        /// <summary>
        /// Reports the error.
        /// </summary>
        /// <param name="description">The description.</param>
        void ReportError(string description);

        /// <summary>
        /// Sets the automatic bus addresses.
        /// </summary>
        /// <param name="childIds">The child ids.</param>
        /// <exception cref="LANLAVAN.BRAMENO.Fdt.Exceptions.FdtException">
        /// </exception>
        void SetChildBusAddresses(string[] childIds);
    }
}
