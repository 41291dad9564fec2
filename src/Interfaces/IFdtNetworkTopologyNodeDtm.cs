namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using LANLAVAN.BRAMENO.Progress;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Xml.XPath;
    using System.Globalization;
    using System.IO;
    using LANLAVAN.BRAMENO.Fdt.EventArguments;
    using OEMFDTContainer.Runtime;
    using global::Fdt;
    using global::Fdt.Dtm;
    using global::Fdt.Dtm.Functions;
    using global::Fdt.Dtm.Reporting;

    /// <summary>
    /// A node of the network topology that holds a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeDtm : IFdtNetworkTopologyNode, IProgressProvider
    {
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
        ///     Gets the <see cref="IDtmDeviceTypeInfo"/> associated with that particular device DTM.
        /// </summary>
        IDtmDeviceTypeInfo AssignedDtmDeviceType { get; }

        /// <summary>
        ///     Gets the <see cref="ReportInfo"/> object.
        /// </summary>
        ReportInfo AvailableReports { get; }

        /// <summary>
        ///     Gets the blocks.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeBlock> Blocks { get; }

        /// <summary>
        ///     Gets or sets the bus address of the device (DTM).
        /// </summary>
        string BusAddress { get; set; }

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
        ///     Gets the communication path of the current <see cref="IFdtNetworkTopologyNodeDtm"/>.
        /// </summary>
        string CommunicationPath { get; }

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
        ///     Gets the UUID for this DTM.
        /// </summary>
        string DtmId { get; }

        /// <summary>
        ///     Gets DTM specific parameter values.
        /// </summary>
        IXPathNavigable DtmParameters { get; }

        /// <summary>
        ///     Gets or sets DTM specific parameter values.
        /// </summary>
        string DtmParametersString { get; set; }

        /// <summary>
        ///     Gets the process id of the DTM process or a DTM dependent
        ///     unique id.
        /// </summary>
        int DtmProcessId { get; }

        /// <summary>
        ///     Gets the proxy to the DTM.
        /// </summary>
        IDtmProxy DtmProxy { get; }

        /// <summary>
        ///     Gets the DTM's current state.
        /// </summary>
        DtmState DtmState { get; }

        /// <summary>
        ///     Gets the <see cref="IDtmTypeInfoProvider"/> associated with that particular device.
        /// </summary>
        IDtmTypeInfoProvider DtmTypeInfo { get; }

        /// <summary>
        ///     Gets the corresponding FDT version for that particular device.
        /// </summary>
        FDTVersion FdtVersion { get; }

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
        ///     Gets a value indicating whether the DTM's current state is 'busy' - like
        ///     uploading.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        ///     Gets a value indicating whether the DTM has been opened.
        /// </summary>
        bool IsDtmOpen { get; }

        /// <summary>
        ///     Gets a value indicating whether GUI is being displayed.
        /// </summary>
        bool IsGuiOpened { get; }

        /// <summary>
        ///     Gets a value indicating whether the host system is in a state where most user
        ///     interactions can be expected.
        /// </summary>
        bool IsOnline { get; }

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

        /// <summary>
        ///     Gets the serial number for the current DTM
        ///     (if available).
        /// </summary>
        string SerialNumber { get; }

        /// <summary>Gets the serial number identification of the device.</summary>
        IDeviceIdentificationItem SerialNumberIdentification { get; }

        /// <summary>Gets a value indicating whether the device in this DTM supports hardware scan for device recognition.</summary>
        bool SupportsHardwareScan { get; }

        /// <summary>
        /// Gets or sets the user defined name for a device (e.g. "TT2201" or "Gateway").
        /// This name is set by the vendor tool used for configuration of this DTM.
        /// It can be used to distinguish between two identical devices.
        /// </summary>
        string Tag { get; set; }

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

        /// <summary>Closes the device modal browser program if it was opened via the OpenGui* methods.</summary>
        void CloseGui();

        /// <summary>Determines if this DTM supports a specific language.</summary>
        /// <param name="cultureInfo">Language to be checked.</param>
        /// <returns>true, if the supplied language is supported otherwise false.</returns>
        bool DoesDtmSupportCulture(CultureInfo cultureInfo);

        /// <summary>Download the device parameters settings for this DTM (must be online).</summary>
        /// <returns>true if the download succeeds, otherwise false.</returns>
        bool Download();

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

        /// <summary>Gets a document based on an XSLT style sheet and the XML data of a DTM</summary>
        /// <param name="reportId">Defines the report to be generated if a DTM supports more than one report identified by a unique numeric value.</param>
        /// <param name="directoryPath">Only if the script generates information this is the path to where the script generated information is located.</param>
        /// <returns>Hyper Text Markup Language as Unicode, if "EmbedCharSetEncodingInDocument" was set to true in the requestsettings for the report.</returns>
        string GetReport(int reportId, Uri directoryPath);

        /// <summary>Gets a document based on an XSLT style sheet and the XML data of a DTM</summary>
        /// <param name="reportId">Defines the report to be generated if a DTM supports more than one report identified by a unique numeric value.</param>
        /// <param name="directoryPath">This is the path to where the script generated information is located.</param>
        /// <param name="styleSheet">An XSLT script to perform the report.</param>
        /// <returns>Hyper Text Markup Language as Unicode, if "EmbedCharSetEncodingInDocument" was set to true in the requestsettings for the report.</returns>
        string GetReport(int reportId, Uri directoryPath, string styleSheet);

        /// <summary>Goes offline using the current comm channel settings.</summary>
        /// <param name="force">if set to <c>true</c>, a disabled overruling FDT Frame is ignored and the communication is aborted.</param>
        void GoOffline(bool force);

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

        /// <summary>Opens this DTM.</summary>
        /// <returns>A DtmProxy object.</returns>
        IDtmProxy OpenDtm();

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
        /// Saves the dtm.
        /// </summary>
        void SaveDtm();

        /// <summary>
        /// Sets the automatic bus addresses.
        /// </summary>
        /// <param name="childIds">The child ids.</param>
        /// <exception cref="LANLAVAN.BRAMENO.Fdt.Exceptions.FdtException">
        /// </exception>
        void SetChildBusAddresses(string[] childIds);

        /// <summary>
        /// Sets the new address to the node, parsed for the protocol (if any).
        /// </summary>
        /// <param name="protocolId"></param>
        /// <param name="newAddress"></param>
        void SetProtocolSpecificBusAddress(string protocolId, string newAddress);

        /// <summary>
        /// Updates the physical device identification set.
        /// </summary>
        /// <param name="currentPhysicalDeviceIdentifications">The current physical device identifications.</param>
        void UpdatePhysicalDeviceIdentificationSet(ReadOnlyCollection<IDeviceIdentificationItem> currentPhysicalDeviceIdentifications);

        /// <summary>
        /// Uploads from device.
        /// </summary>
        /// <remarks>
        /// If not online connects with default protocol.
        /// </remarks>
        bool Upload();
    }
}
