using OEMFDTContainer.Runtime;
using LANLAVAN.BRAMENO.Fdt.EventArguments;
using System.Xml.XPath;
using System;
using global::Fdt;
using global::Fdt.Dtm;
using global::Fdt.Dtm.Functions;
using global::Fdt.Dtm.Reporting;
namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The proxy of a DTM instance.
    /// </summary>
    public interface IDtmProxy : IDisposable
    {
        /// <summary>
        /// Gets the reports the DTM offers.
        /// </summary>
        global::Fdt.Dtm.Reporting.ReportInfo AvailableReports { get; }

        /// <summary>
        /// Occurs when the DTM sends an entry for the audit trail.
        /// </summary>
        event EventHandler<DtmAuditTrailEventArgs> DtmAuditTrail;

        /// <summary>
        /// Occurs when the DTM stops sending entries for the audit trail.
        /// </summary>
        event EventHandler<DtmAuditTrailEndEventArgs> DtmAuditTrailEnd;

        /// <summary>
        /// Occurs when the DTM starts sending entries for the audit trail.
        /// </summary>
        event EventHandler<DtmAuditTrailStartEventArgs> DtmAuditTrailStart;

        /// <summary>
        /// Occurs when DTM parameters, instance data or the online parameter image changed.
        /// </summary>
        /// <remarks>
        /// In fdl implementations this event is raised every time the dtm enters the state IDTMState_Idle.
        /// Motivation for this is the state IDTMState_Idle is always passed before sending the IDTMEvents_DTMChanged event to the container.
        /// </remarks>
        event EventHandler<DtmChangedEventArgs> DtmChanged;

        /// <summary>
        /// Occurs when the DTM sends the channel path of one of its channels that has to execute a channel function next.
        /// </summary>
        event EventHandler<DtmChannelFunctionChangedEventArgs> DtmChannelFunctionChanged;

        /// <summary>
        /// Occurs when customer device data on device level in the offline parameter set (cache) was updated, i.e. device data is only changed etc. after an upload of onlineparameters or caching.
        /// </summary>
        event EventHandler<DtmDeviceDataListChangedEventArgs> DtmDeviceDataListChanged;

        /// <summary>
        /// Occurs when the device type information gets updated after the DT_DeviceCat attribute of the DD has changed.
        /// </summary>
        event EventHandler<DtmDeviceTypeInfoChangedEventArgs> DtmDeviceTypeInfoChanged;

        /// <summary>
        /// Occurs when the DTM sends that the download has finished.
        /// </summary>
        event EventHandler<DtmDownloadFinishedEventArgs> DtmDownloadFinished;

        /// <summary>
        /// Occurs when the DTM reports an unhandled error.
        /// </summary>
        event EventHandler<DtmErrorEventArgs> DtmError;

        /// <summary>
        /// Occurs when the DTM functions are changed.
        /// </summary>
        event EventHandler<DtmFunctionChangedEventArgs> DtmFunctionChanged;

        /// <summary>
        /// Occurs when an online function calculation for a specified function is sucessfully finished.
        /// </summary>
        event EventHandler<DtmFunctionFinishedEventArgs> DtmFunctionFinished;

        /// <summary>
        /// Occurs when user data on device level in the offline and online parameterset changed.
        /// </summary>
        event EventHandler<DtmInstanceDataListChangedEventArgs> DtmInstanceDataListChanged;

        /// <summary>
        /// Occurs when a lock or unlock from a user is requested.
        /// </summary>
        event EventHandler<DtmLockChangedEventArgs> DtmLockChanged;

        /// <summary>
        /// Occurs when the DTM wants to be navigated in the tree.
        /// </summary>
        event EventHandler<DtmNavigationEventArgs> DtmNavigation;

        /// <summary>
        /// Occurs when DTM parameters (device data) have been changed.
        /// </summary>
        event EventHandler<DtmParameterChangedEventArgs> DtmParameterChanged;

        /// <summary>
        /// Occurs when the DTM wants to offer a print out via the container.
        /// </summary>
        event EventHandler<DtmPrintEventArgs> DtmPrint;

        /// <summary>
        /// Occurs when an online function is executed in the DTM and has to send indications of its progress of the calculation.
        /// </summary>
        event EventHandler<DtmProgressEventArgs> DtmProgress;

        /// <summary>
        /// Occurs when the DTM state changes.
        /// </summary>
        event EventHandler<DtmStateEventArgs> DtmStateChanged;

        /// <summary>
        /// Occurs when the DTM sends that the upload has finished.
        /// </summary>
        event EventHandler<DtmUploadFinishedEventArgs> DtmUploadFinished;

        /// <summary>
        /// Gets or sets the bus address of DTM.
        /// </summary>
        /// <value>
        /// The bus address of DTM.
        /// </value>
        string BusAddress { get; set; }

        /// <summary>
        /// Gets the default function ID.
        /// </summary>
        string DefaultFunctionId { get; }

        /// <summary>
        /// Gets the DTM functions.
        /// </summary>
        FunctionInfo DtmFunctions { get; }

        /// <summary>
        /// Gets the DTM id.
        /// </summary>
        string DtmId { get; }

        /// <summary>
        /// Gets the DTM parameters.
        /// </summary>
        IXPathNavigable DtmParameters { get; }

        /// <summary>
        /// Gets or sets the DTM parameters as a string.
        /// </summary>
        /// <value>
        /// The DTM parameters as a string.
        /// </value>
        string DtmParametersString { get; set; }

        /// <summary>
        /// Gets the DTM process id.
        /// </summary>
        int DtmProcessId { get; }

        /// <summary>
        /// Gets the DTM state.
        /// </summary>
        DtmState DtmState { get; }

        /// <summary>
        /// Gets the FDT version of the DTM proxy.
        /// </summary>
        IFdtVersion FdtVersion { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM supports blocks.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM supports blocks.
        /// </value>
        bool HasBlocks { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM supports communication channels.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM supports communication channels.
        /// </value>
        bool HasCommChannels { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM supports modules.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM supports modules.
        /// </value>
        bool HasModules { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the identification area on UI functions should be hidden.
        /// </summary>
        bool HideIdentificationAreaOnUIFunctions { get; set; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM is busy.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM is busy.
        /// </value>
        bool IsBusy { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM's GUI is opened.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM's GUI is opened.
        /// </value>
        bool IsGuiOpened { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM is online, i.e. connected to the field device.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM is online.
        /// </value>
        bool IsOnline { get; }

        /// <summary>
        /// Gets the NetworkTopologyNodeDtm the DTM is attached to.
        /// </summary>
        /// <value>
        /// The NetworkTopologyNodeDtm the DTM is attached to.
        /// </value>
        IFdtNetworkTopologyNodeDtm NodeDtm { get; }

        /// <summary>
        /// Gets the RuntimeFrame proxy.
        /// </summary>
        IDTMProxy RuntimeDtmProxy { get; }

        /// <summary>
        /// Gets a value indicating whether the dtm supports the calculation of a hardware scan.
        /// </summary>
        bool SupportsHardwareScan { get; }

        /// <summary>
        /// Gets or sets the info field (Tag) of the DTM.
        /// </summary>
        /// <value>
        /// Info field (Tag) of the DTM.
        /// </value>
        string Tag { get; set; }

        /// <summary>
        /// Cancels the current DTM process.
        /// </summary>
        /// <returns>
        /// Indicates whether the current DTM process has been canceled.
        /// </returns>
        bool CancelOperation();

        /// <summary>
        /// Closes the DTM GUI.
        /// </summary>
        void CloseGui();

        /// <summary>
        /// Downloads the parameter contents of the associated DTM.
        /// </summary>
        void DownloadParameters();

        /// <summary>
        /// Execute command function(command function command function, fdt list<function argument> function parameters.
        /// </summary>
        void ExecuteCommandFunction(CommandFunction commandFunction, FdtList<FunctionArgument> functionParameters);

        /// <summary>
        /// Executes the specified function item.
        /// </summary>
        /// <param name="functionItem">
        /// The function to execute.
        /// </param>
        void ExecuteFunction(FunctionItem functionItem);

        /// <summary>
        /// Gets custom bus address.
        /// </summary>
        /// <param name="protocolId">
        /// The protocol Id.
        /// </param>
        /// <returns>
        /// The custom bus address, or null if no custom bus address was found.
        /// </returns>
        string GetCustomBusAddress(Guid protocolId);

        /// <summary>
        /// Gets a report generated by a function.
        /// </summary>
        /// <param name="directoryPath">
        /// The directory path to where the reports should be transfered.
        /// </param>
        /// <param name="reportId">
        /// The report Id.
        /// </param>
        /// <returns>
        /// The source code of the report.
        /// </returns>
        string GetReport(int reportId, Uri directoryPath);

        /// <summary>
        /// Get report(int report id, uri directory path, string style sheet.
        /// </summary>
        string GetReport(int reportId, Uri directoryPath, string styleSheet);

        /// <summary>
        /// Tells the DTM to establish a connection to the connected device
        /// using the parameter "device address" as it is.
        /// </summary>
        /// <param name="connectMode">
        /// Indicates how the DTM should go online. e.g. to indicate if an aquired node address should be used
        /// </param>
        /// <exception cref="FdtException">
        /// Is thrown when the DTM cannot go online.
        /// </exception>
        void GoOnline(ConnectMode connectMode);

        /// <summary>
        /// Tells the DTM to establish a connection to the connected device
        /// using the parameter "device address" as it is.
        /// </summary>
        /// <param name="connectMode">
        /// Indicates how the DTM should go online. e.g. to indicate if an aquired node address should be used
        /// </param>
        /// <param name="parentNodeId">
        /// The Id of the parent DTM that is connected online.
        /// </param>
        /// <exception cref="FdtException">
        /// Is thrown when the DTM cannot go online.
        /// </exception>
        void GoOnline(ConnectMode connectMode, string parentNodeId);

        /// <summary>
        /// Tells the DTM to end the connection to the connected device.
        /// </summary>
        /// <param name="force">
        /// If set to <c>true</c>, a disabled overruling FDT Frame is ignored and the communication is aborted.
        /// </param>
        /// <exception cref="FdtException">
        /// Is thrown when the DTM cannot go offline.
        /// </exception>
        void GoOffline(bool force);

        /// <summary>
        /// Tells the DTM to show the DTM GUI.
        /// </summary>
        /// <returns>
        /// Information whether calling the method was successful.
        /// </returns>
        bool OpenGui();

        /// <summary>
        /// Tells the DTM to show the DTM GUI for the specified application id.
        /// </summary>
        /// <param name="applicationId">
        /// The application id specified in XML schema DTM Application Info.
        /// </param>
        /// <returns>
        /// Information whether calling the method was successful.
        /// </returns>
        bool OpenGui(global::Fdt.Dtm.Functions.ApplicationId applicationId);

        /// <summary>
        /// Tells the DTM to show the DTM GUI.
        /// </summary>
        /// <param name="modal">
        /// Indicates, if the caller would like to open the GUI in a modal dialog
        /// or as non-modal dialog.
        /// </param>
        /// <returns>
        /// Information whether calling the method was successful.
        /// </returns>
        bool OpenGui(bool modal);

        /// <summary>
        /// Tells the DTM to show the DTM GUI for the specified application id.
        /// </summary>
        /// <param name="applicationId">
        /// The application id specified in XML schema DTM Application Info.
        /// </param>
        /// <param name="modal">
        /// Indicates, if the caller would like to open the GUI in a modal dialog
        /// or as non-modal dialog.
        /// </param>
        /// <returns>
        /// Information whether calling the method was successful.
        /// </returns>
        bool OpenGui(global::Fdt.Dtm.Functions.ApplicationId applicationId, bool modal);

        /// <summary>
        /// Save dtm(.
        /// </summary>
        void SaveDtm();

        /// <summary>
        /// Sets the "Bus Address" Property for children, if the DTM supports modules.
        /// </summary>
        /// <param name="childIds">
        /// The attribute "ChildId" of all child DTMs the topology.
        /// </param>
        void SetChildBusAddresses(string[] childIds);

        /// <summary>
        /// Uploads the parameter contents of the associated DTM.
        /// </summary>
        void UploadParameters();
    }
}
