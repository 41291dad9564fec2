namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    #region

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Xml.XPath;

    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.EventArguments;
    using LANLAVAN.BRAMENO.Fdt.Interfaces;
    using LANLAVAN.BRAMENO.Fdt.Properties;

    using global::Fdt;
    using global::Fdt.Dtm;
    using global::Fdt.Dtm.Functions;
    using global::Fdt.Dtm.Reporting;

    using log4net;

    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Callbacks;
    using OEMFDTContainer.Runtime.Exceptions;
    using OEMFDTContainer.Runtime.Xml;

    #endregion

    /// <summary>
    /// Represents an object oriented FDT DTM proxy; a type-safe proxy to a concrete FDT DTM.
    /// </summary>
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "OK here.")]
    public class DtmProxy : IDtmProxy, IDisposable
    {
        #region Members

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// The logger is static and named after the declaring type, so every instance writes to the
        /// same log4net logger.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
#pragma warning restore IDE1006 // Naming Styles

        private readonly IFdtContainerHost host;

        private readonly IFdtNetworkTopologyNodeDtm nodeDtm;

        private readonly IDTMProxy runtimeDtmProxy;

        private bool disposed;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmProxy"/> class.
        /// </summary>
        /// <param name="host">
        /// The FDT container host.
        /// </param>
        /// <param name="nodeDtm">
        /// The network topology node DTM.
        /// </param>
        /// <param name="runtimeDtmProxy">
        /// The wrapped RuntimeFrame DTM proxy.
        /// </param>
        public DtmProxy(IFdtContainerHost host, IFdtNetworkTopologyNodeDtm nodeDtm, IDTMProxy runtimeDtmProxy)
        {
            // The references are stored as given and never checked. Host is needed by FdtVersion
            // and by lock-change relaying.
            this.host = host;
            this.nodeDtm = nodeDtm;
            this.runtimeDtmProxy = runtimeDtmProxy;
            // A null runtime proxy is accepted. In that case no events are subscribed and none are
            // ever relayed, and Dispose(bool) skips the removal block. Members that cast or
            // dereference runtimeDtmProxy still expect a proxy to be present.
            if (runtimeDtmProxy != null)
            {
                // Each subscription here must have a matching removal in Dispose(bool). While a
                // handler stays attached, the runtime proxy's event list holds a reference to this
                // object and keeps it reachable. It also keeps relaying events to listeners of a
                // proxy that is no longer in use. When adding or removing an event, change both
                // lists together.
                this.runtimeDtmProxy.Events.DTMStateChanged += this.HandleDtmStateChanged;
#pragma warning disable 612
                this.runtimeDtmProxy.Events.DTMFunctionChanged += this.HandleDtmFunctionChanged;
#pragma warning restore 612
                this.runtimeDtmProxy.Events.DTMProgress += this.HandleDtmProgress;
                this.runtimeDtmProxy.Events.DTMUploadFinished += this.HandleDtmUploadFinished;
                this.runtimeDtmProxy.Events.DTMDownloadFinished += this.HandleDtmDownloadFinished;
                this.runtimeDtmProxy.Events.DTMAuditTrail += this.HandleDtmAuditTrail;
                this.runtimeDtmProxy.Events.DTMAuditTrailEnd += this.HandleDtmAuditTrailEnd;
                this.runtimeDtmProxy.Events.DTMAuditTrailStart += this.HandleDtmAuditTrailStart;
                this.runtimeDtmProxy.Events.DTMChanged += this.HandleDtmChanged;
                this.runtimeDtmProxy.Events.DTMChannelFunctionChanged += this.HandleDtmChannelFunctionChanged;
#pragma warning disable 612
                this.runtimeDtmProxy.Events.DTMDeviceDataListChanged += this.HandleDtmDeviceDataListChanged;
#pragma warning restore 612
                this.runtimeDtmProxy.Events.DTMDeviceTypeInfoChanged += this.HandleDtmDeviceTypeInfoChanged;
                this.runtimeDtmProxy.Events.DTMError += this.HandleDtmError;
#pragma warning disable 612
                this.runtimeDtmProxy.Events.DTMFunctionFinished += this.HandleDtmFunctionFinished;
#pragma warning restore 612
                this.runtimeDtmProxy.Events.DTMInstanceDataListChanged += this.HandleDtmInstanceDataListChanged;
                this.runtimeDtmProxy.Events.DTMLockChanged += this.HandleDtmLockChanged;
#pragma warning disable 612
                this.runtimeDtmProxy.Events.DTMNavigation += this.HandleDtmNavigation;
#pragma warning restore 612
                this.runtimeDtmProxy.Events.DTMParameterChanged += this.HandleDtmParameterChanged;
                this.runtimeDtmProxy.Events.DTMPrint += this.HandleDtmPrint;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DtmProxy"/> class. 
        /// Allows an <see cref="T:System.Object"/> to attempt to free resources and perform other cleanup operations before the <see cref="T:System.Object"/> is reclaimed by garbage collection.
        /// </summary>
        ~DtmProxy()
        {
            // This runs only when Dispose() was never called, because Dispose() suppresses
            // finalization.
            this.Dispose(false);
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when the DTM sends an entry for the audit trail.
        /// </summary>
        public event EventHandler<DtmAuditTrailEventArgs> DtmAuditTrail;

        /// <summary>
        /// Occurs when the DTM stops sending entries for the audit trail.
        /// </summary>
        public event EventHandler<DtmAuditTrailEndEventArgs> DtmAuditTrailEnd;

        /// <summary>
        /// Occurs when the DTM starts sending entries for the audit trail.
        /// </summary>
        public event EventHandler<DtmAuditTrailStartEventArgs> DtmAuditTrailStart;

        /// <summary>
        /// Occurs when DTM parameters, instance data or the online parameter image changed.
        /// </summary>
        /// <remarks>
        /// In fdl implementations this event is raised every time the dtm enters the state IDTMState_Idle. 
        /// Motivation for this is the state IDTMState_Idle is always passed before sending the IDTMEvents_DTMChanged event to the container.
        /// </remarks>
        public event EventHandler<DtmChangedEventArgs> DtmChanged;

        /// <summary>
        /// Occurs when the DTM sends the channel path of one of its channels that has to execute a channel function next.
        /// </summary>
        public event EventHandler<DtmChannelFunctionChangedEventArgs> DtmChannelFunctionChanged;

        /// <summary>
        /// Occurs when customer device data on device level in the offline parameter set (cache) was updated, i.e. device data is only changed etc. after an upload of onlineparameters or caching.
        /// </summary>
        public event EventHandler<DtmDeviceDataListChangedEventArgs> DtmDeviceDataListChanged;

        /// <summary>
        /// Occurs when the device type information gets updated after the DT_DeviceCat attribute of the DD has changed.
        /// </summary>
        public event EventHandler<DtmDeviceTypeInfoChangedEventArgs> DtmDeviceTypeInfoChanged;

        /// <summary>
        /// Occurs when the DTM sends that the download has finished.
        /// </summary>
        public event EventHandler<DtmDownloadFinishedEventArgs> DtmDownloadFinished;

        /// <summary>
        /// Occurs when the DTM reports an unhandled error.
        /// </summary>
        public event EventHandler<DtmErrorEventArgs> DtmError;

        /// <summary>
        /// Occurs when the DTM functions are changed.
        /// </summary>
        public event EventHandler<DtmFunctionChangedEventArgs> DtmFunctionChanged;

        /// <summary>
        /// Occurs when an online function calculation for a specified function is sucessfully finished.
        /// </summary>
        public event EventHandler<DtmFunctionFinishedEventArgs> DtmFunctionFinished;

        /// <summary>
        /// Occurs when user data on device level in the offline and online parameterset changed.
        /// </summary>
        public event EventHandler<DtmInstanceDataListChangedEventArgs> DtmInstanceDataListChanged;

        /// <summary>
        /// Occurs when a lock or unlock from a user is requested.
        /// </summary>
        public event EventHandler<DtmLockChangedEventArgs> DtmLockChanged;

        /// <summary>
        /// Occurs when the DTM wants to be navigated in the tree.
        /// </summary>
        public event EventHandler<DtmNavigationEventArgs> DtmNavigation;

        /// <summary>
        /// Occurs when DTM parameters (device data) have been changed.
        /// </summary>
        public event EventHandler<DtmParameterChangedEventArgs> DtmParameterChanged;

        /// <summary>
        /// Occurs when the DTM wants to offer a print out via the container.
        /// </summary>
        public event EventHandler<DtmPrintEventArgs> DtmPrint;

        /// <summary>
        /// Occurs when an online function is executed in the DTM and has to send indications of its progress of the calculation.
        /// </summary>
        public event EventHandler<DtmProgressEventArgs> DtmProgress;

        /// <summary>
        /// Occurs when the DTM state changes.
        /// </summary>
        public event EventHandler<DtmStateEventArgs> DtmStateChanged;

        /// <summary>
        /// Occurs when the DTM sends that the upload has finished.
        /// </summary>
        public event EventHandler<DtmUploadFinishedEventArgs> DtmUploadFinished;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the available reports (without files).
        /// </summary>
        public ReportInfo AvailableReports
        {
            // The runtime proxy must implement IProxyBaseFunctions; otherwise the cast throws
            // InvalidCastException. The same rule applies to every member that casts to that
            // interface.
            get
            {
                // from IProxyBaseFunctions
                return ((IProxyBaseFunctions)this.runtimeDtmProxy).AvailableReports;
            }
        }

        /// <summary>
        /// Gets or sets the bus address of DTM.
        /// </summary>
        /// <value>
        /// The bus address of DTM.
        /// </value>
        public string BusAddress
        {
            // A bus address is read only from FDT 1.2.x proxies, and only the first entry is used.
            // A proxy of another version, an empty address array or a RuntimeFrameException all
            // yield string.Empty. Callers therefore cannot tell "no address" from a failed read.
            get
            {
                // from interface factories and attribute
                IFDT12xDTMProxy fdt12X = this.runtimeDtmProxy as IFDT12xDTMProxy;
                if (fdt12X != null)
                {
                    try
                    {
                        // This check keeps the index 0 access from throwing on an empty array. Any
                        // further entries of the array are never read.
                        if (fdt12X.BusAddress.Length > 0)
                        {
                            return fdt12X.BusAddress[0].BusAddressString;
                        }
                    }
                    catch (RuntimeFrameException)
                    {
                        // happens when call fails, internal RuntimeFrame error, already logged
                    }
                }

                return string.Empty;
            }

            // For proxies that are not FDT 1.2.x the value is dropped without an exception, so
            // reading BusAddress afterwards still returns string.Empty. The null first argument
            // and the false flag are passed as they stand.
            set
            {
                IFDT12xDTMProxy fdt12X = this.runtimeDtmProxy as IFDT12xDTMProxy;
                if (fdt12X != null)
                {
                    BusAddress busAdress = new BusAddress(null, value);
                    fdt12X.SetBusAddress(false, busAdress);
                }
            }
        }

        /// <summary>
        /// Gets the default function id.
        /// </summary>
        public string DefaultFunctionId
        {
            get
            {
                // from IProxyBaseFunctions
                return ((IProxyBaseFunctions)this.runtimeDtmProxy).DefaultFunctionId;
            }
        }

        /// <summary>
        /// Gets the DTM functions.
        /// </summary>
        public FunctionInfo DtmFunctions
        {
            get
            {
                // from IProxyBaseFunctions
                return ((IProxyBaseFunctions)this.runtimeDtmProxy).DTMFunctions;
            }
        }

        /// <summary>
        /// Gets the DTM id.
        /// </summary>
        public string DtmId
        {
            // The runtime proxy must implement IDTMProxyBase, or the cast throws. DtmProgress
            // logging reads this property too.
            get
            {
                // from base proxy
                return ((IDTMProxyBase)this.runtimeDtmProxy).DTMID;
            }
        }

        /// <summary>
        /// Gets the DTM parameters.
        /// </summary>
        /// <value>
        /// The DTM parameters.
        /// </value>
        /// <remarks>
        /// Backward compatibility stuff. See Bug BLU106 - DtmSettable supporting only DTM FDT v1.1 in FdtNetworkTopologyNodeDtm.
        /// </remarks>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "OK here.")]
        public IXPathNavigable DtmParameters
        {
            // Each read parses the current FdtXml into a new XPathDocument. The navigator is a
            // read-only snapshot and does not follow later parameter changes. Malformed XML makes
            // the XPathDocument constructor throw, and that exception is not caught here.
            get
            {
                IFDT12xDTMProxy fdt12X = this.runtimeDtmProxy as IFDT12xDTMProxy;
                if (fdt12X != null)
                {
                    StringReader reader = new StringReader(fdt12X.DTMParameters.FdtXml);
                    return new XPathDocument(reader).CreateNavigator();
                }

                // Proxies other than FDT 1.2.x give null here, while DtmParametersString gives
                // string.Empty for the same case. Callers have to check each property in its own
                // way.
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the DTM parameters as a string.
        /// </summary>
        /// <value>
        /// The DTM parameters as a string.
        /// </value>
        public string DtmParametersString
        {
            get
            {
                // from interface factories
                IFDT12xDTMProxy fdt12X = this.runtimeDtmProxy as IFDT12xDTMProxy;
                if (fdt12X != null)
                {
                    return fdt12X.DTMParameters.FdtXml;
                }

                return string.Empty;
            }

            // The string is wrapped in a new DTMParameterXml and assigned as a whole. For proxies
            // other than FDT 1.2.x the value is dropped without notice.
            set
            {
                // from interface factories
                IFDT12xDTMProxy fdt12X = this.runtimeDtmProxy as IFDT12xDTMProxy;
                if (fdt12X != null)
                {
                    fdt12X.DTMParameters = new DTMParameterXml(value);
                }
            }
        }

        /// <summary>
        /// Gets the DTM process id.
        /// </summary>
        public int DtmProcessId
        {
            get
            {
                // from base proxy
                return ((IDTMProxyBase)this.runtimeDtmProxy).DTMProcessID;
            }
        }

        /// <summary>
        /// Gets the DTM state.
        /// </summary>
        public DtmState DtmState
        {
            // Every read asks the runtime proxy again. A state that has no mapping makes this
            // getter throw ArgumentOutOfRangeException.
            get
            {
                // from interface
                return ConvertRuntimeFrameDtmStateToDtmState(this.runtimeDtmProxy.DTMState);
            }
        }

        /// <summary>
        /// Gets the FDT version of the DTM proxy.
        /// </summary>
        public IFdtVersion FdtVersion
        {
            // Each read creates a new wrapper through the host's factory. The host must therefore
            // be set, and two reads do not return the same instance.
            get
            {
                // from dtm proxy
                return this.Host.WrapperFactory.CreateFdtVersion(this.runtimeDtmProxy.FdtVersion);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DTM supports blocks.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM supports blocks.
        /// </value>
        public bool HasBlocks
        {
            get
            {
                // from interface factories
                return this.runtimeDtmProxy.HasBlocks;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DTM supports communication channels.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM supports communication channels.
        /// </value>
        public bool HasCommChannels
        {
            get
            {
                // from interface factories
                return this.runtimeDtmProxy.HasCommChannels;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DTM supports modules.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM supports modules.
        /// </value>
        public bool HasModules
        {
            get
            {
                // from interface factories
                return this.runtimeDtmProxy.HasModules;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the identification area on UI functions should be hidden. 
        /// </summary>
        public bool HideIdentificationAreaOnUIFunctions
        {
            get
            {
                // from IProxyBaseFunctions
                return ((IProxyBaseFunctions)this.runtimeDtmProxy).HideIdentificationAreaOnUiFunctions;
            }

            set
            {
                // from IProxyBaseFunctions
                ((IProxyBaseFunctions)this.runtimeDtmProxy).HideIdentificationAreaOnUiFunctions = value;
            }
        }

        /// <summary>
        /// Gets the host.
        /// </summary>
        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DTM is busy.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM is busy.
        /// </value>
        public bool IsBusy
        {
            // A RuntimeFrameException is logged and mapped to false. A false result therefore
            // means either "not busy" or "could not be determined". Exceptions of other types
            // propagate.
            get
            {
                try
                {
                    // from base proxy
                    return ((IDTMProxyBase)this.runtimeDtmProxy).IsBusy;
                }
                catch (RuntimeFrameException e)
                {
                    if (Logger.IsErrorEnabled)
                    {
                        string message = Resources.CouldNotDetermineWhetherDtmIsBusy;
                        Logger.Debug(message, e);
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DTM's GUI is opened.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM's GUI is opened.
        /// </value>
        public bool IsGuiOpened
        {
            // Like IsBusy, a RuntimeFrameException becomes false. False therefore does not prove
            // that the GUI is closed.
            get
            {
                try
                {
                    // from base proxy
                    return ((IDTMProxyBase)this.runtimeDtmProxy).IsGUIOpened;
                }
                catch (RuntimeFrameException e)
                {
                    if (Logger.IsErrorEnabled)
                    {
                        string message = Resources.CouldNotDetermineWhetherDtmGuiIsOpen;
                        Logger.Debug(message, e);
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DTM is online, i.e. connected to the field device.
        /// </summary>
        /// <value>
        /// Indicates whether the DTM is online.
        /// </value>
        public bool IsOnline
        {
            // A RuntimeFrameException becomes false. Callers deciding whether to go online or
            // offline cannot tell "offline" from "state unknown".
            get
            {
                try
                {
                    // from online functions factory
                    return ((IProxyBaseOnline)this.runtimeDtmProxy).IsOnline;
                }
                catch (RuntimeFrameException e)
                {
                    if (Logger.IsErrorEnabled)
                    {
                        string message = Resources.CouldNotDetermineWhetherDtmIsOnline;
                        Logger.Debug(message, e);
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the NetworkTopologyNodeDtm the DTM is attached to.
        /// </summary>
        /// <value>
        /// The NetworkTopologyNodeDtm the DTM is attached to.
        /// </value>
        public IFdtNetworkTopologyNodeDtm NodeDtm
        {
            get
            {
                return this.nodeDtm;
            }
        }

        /// <summary>
        /// Gets the RuntimeFrame proxy.
        /// </summary>
        public IDTMProxy RuntimeDtmProxy
        {
            get
            {
                return this.runtimeDtmProxy;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the dtm supports the calculation of a hardware scan.
        /// </summary>
        public bool SupportsHardwareScan
        {
            // A RuntimeFrameException becomes false. The feature is then treated as unsupported
            // rather than as unknown.
            get
            {
                try
                {
                    // from online functions factory
                    return ((IProxyBaseOnline)this.runtimeDtmProxy).SupportsHardwareScan;
                }
                catch (RuntimeFrameException e)
                {
                    if (Logger.IsErrorEnabled)
                    {
                        string message = Resources.CouldNotDetermineWhetherDtmSupportsHardwareScan;
                        Logger.Debug(message, e);
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the info field (Tag) of the DTM.
        /// </summary>
        /// <value>
        /// Info field (Tag) of the DTM.
        /// </value>
        public string Tag
        {
            get
            {
                // from base proxy
                return ((IDTMProxyBase)this.runtimeDtmProxy).TAG;
            }

            set
            {
                // from base proxy
                ((IDTMProxyBase)this.runtimeDtmProxy).TAG = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Converts an OperationPhase to a RuntimeFrame OperationPhase.
        /// </summary>
        /// <param name="operationPhase">
        /// The operation phase to convert.
        /// </param>
        /// <returns>
        /// The RuntimeFrame OperationPhase corresponding to the operation phase.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Is thrown when the operation phase is not supported.
        /// </exception>
        public static OperationPhaseEnum ConvertOperationPhaseToRuntimeFrameOperationPhase(OperationPhase operationPhase)
        {
            // Each member maps to the member of the same name. Startup and Start_Up are separate
            // members on both sides and must stay separate. A member without a case throws
            // ArgumentOutOfRangeException, so a new member needs a case in both directions.
            switch (operationPhase)
            {
                case OperationPhase.Data_Exchange:
                    return OperationPhaseEnum.Data_Exchange;

                case OperationPhase.Identification:
                    return OperationPhaseEnum.Identification;

                case OperationPhase.PI_Configuration:
                    return OperationPhaseEnum.PI_Configuration;

                case OperationPhase.Simulation:
                    return OperationPhaseEnum.Simulation;

                case OperationPhase.Startup:
                    return OperationPhaseEnum.Startup;

                case OperationPhase.Start_Up:
                    return OperationPhaseEnum.Start_Up;

                default:
                    throw new ArgumentOutOfRangeException("operationPhase");
            }
        }

        /// <summary>
        /// Converts a RuntimeFrame DtmState to a DtmState.
        /// </summary>
        /// <param name="runtimeFrameDtmState">
        /// The RuntimeFrame DTM state to convert.
        /// </param>
        /// <returns>
        /// The DtmState corresponding to the RuntimeFrame DTM state.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Is thrown when the RuntimeFrame DTM state is not supported.
        /// </exception>
        public static DtmState ConvertRuntimeFrameDtmStateToDtmState(DTMStateEnum runtimeFrameDtmState)
        {
            // Only these seven runtime states have a counterpart. Any other value throws, which
            // affects both the DtmState getter and state-change relaying.
            switch (runtimeFrameDtmState)
            {
                case DTMStateEnum.DTMState_DataUploaded:
                    return DtmState.DataUploaded;

                case DTMStateEnum.DTMState_Idle:
                    return DtmState.Idle;

                case DTMStateEnum.DTMState_OnlineActive:
                    return DtmState.OnlineActive;

                case DTMStateEnum.DTMState_OnlineDone:
                    return DtmState.OnlineDone;

                case DTMStateEnum.DTMState_OnlineError:
                    return DtmState.OnlineError;

                case DTMStateEnum.DTMState_OnlineInterrupted:
                    return DtmState.OnlineInterrupted;

                case DTMStateEnum.DTMState_SegmentRetransmission:
                    return DtmState.SegmentRetransmission;

                default:
                    throw new ArgumentOutOfRangeException(
                        "runtimeFrameDtmState", Resources.UnsupportedDtmState);
            }
        }

        /// <summary>
        /// Converts a RuntimeFrame OperationPhase to an OperationPhase.
        /// </summary>
        /// <param name="runtimeFrameOperationPhase">
        /// The RuntimeFrame OperationPhase to convert.
        /// </param>
        /// <returns>
        /// The OperationPhase corresponding to the RuntimeFrame OperationPhase.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Is thrown when the RuntimeFrame OperationPhase is not supported.
        /// </exception>
        public static OperationPhase ConvertRuntimeFrameOperationPhaseToOperationPhase(
            OperationPhaseEnum runtimeFrameOperationPhase)
        {
            // This is the inverse of ConvertOperationPhaseToRuntimeFrameOperationPhase. The two
            // switches must list the same members, or a value converted one way cannot be
            // converted back. For example, Start_Up goes to OperationPhaseEnum.Start_Up and comes
            // back as Start_Up, not Startup.
            switch (runtimeFrameOperationPhase)
            {
                case OperationPhaseEnum.Data_Exchange:
                    return OperationPhase.Data_Exchange;

                case OperationPhaseEnum.Identification:
                    return OperationPhase.Identification;

                case OperationPhaseEnum.PI_Configuration:
                    return OperationPhase.PI_Configuration;

                case OperationPhaseEnum.Simulation:
                    return OperationPhase.Simulation;

                case OperationPhaseEnum.Startup:
                    return OperationPhase.Startup;

                case OperationPhaseEnum.Start_Up:
                    return OperationPhase.Start_Up;

                default:
                    throw new ArgumentOutOfRangeException("runtimeFrameOperationPhase");
            }
        }

        /// <summary>
        /// Converts a RuntimeFrame UserRole to a UserRole.
        /// </summary>
        /// <param name="runtimeFrameUserRole">
        /// The RuntimeFrame UserRole to convert.
        /// </param>
        /// <returns>
        /// The UserRole corresponding to the RuntimeFrame UserRole.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Is thrown when the RuntimeFrame UserRole is not supported.
        /// </exception>
        public static UserRole ConvertRuntimeFrameUserRoleToUserRole(UserRoleEnum runtimeFrameUserRole)
        {
            // This mapping goes one to one by name, and None is a real role on both sides. The
            // method must stay the exact inverse of ConvertUserRoleToRuntimeFrameUserRole.
            switch (runtimeFrameUserRole)
            {
                case UserRoleEnum.Operator:
                    return UserRole.Operator;

                case UserRoleEnum.Maintainer:
                    return UserRole.Maintainer;

                case UserRoleEnum.Configurator:
                    return UserRole.Configurator;

                case UserRoleEnum.Designer:
                    return UserRole.Designer;

                case UserRoleEnum.Observer:
                    return UserRole.Observer;

                case UserRoleEnum.None:
                    return UserRole.None;

                default:
                    throw new ArgumentOutOfRangeException("runtimeFrameUserRole");
            }
        }

        /// <summary>
        /// Converts a UserRole to a RuntimeFrame UserRole.
        /// </summary>
        /// <param name="userRole">
        /// The UserRole to convert.
        /// </param>
        /// <returns>
        /// The RuntimeFrame UserRole corresponding to the UserRole.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Is thrown when the UserRole is not supported.
        /// </exception>
        public static UserRoleEnum ConvertUserRoleToRuntimeFrameUserRole(UserRole userRole)
        {
            // This is the inverse of ConvertRuntimeFrameUserRoleToUserRole. A role missing from
            // either switch throws ArgumentOutOfRangeException in that direction.
            switch (userRole)
            {
                case UserRole.Operator:
                    return UserRoleEnum.Operator;

                case UserRole.Maintainer:
                    return UserRoleEnum.Maintainer;

                case UserRole.Configurator:
                    return UserRoleEnum.Configurator;

                case UserRole.Designer:
                    return UserRoleEnum.Designer;

                case UserRole.Observer:
                    return UserRoleEnum.Observer;

                case UserRole.None:
                    return UserRoleEnum.None;

                default:
                    throw new ArgumentOutOfRangeException("userRole");
            }
        }

        /// <summary>
        /// Cancels the current DTM process.
        /// </summary>
        /// <returns>
        /// Indicates whether the current DTM process has been canceled.
        /// </returns>
        public bool CancelOperation()
        {
            // from interface factories
            return ((IProxyBaseOnline)this.RuntimeDtmProxy).CancelOperation();
        }

        /// <summary>
        /// Closes the DTM GUI.
        /// </summary>
        public void CloseGui()
        {
            // This closes all GUIs of the DTM, not only the one opened through OpenGui. A
            // RuntimeFrameException is logged and swallowed. Any other exception, including a
            // failed cast, reaches the caller.
            try
            {
                ((IProxyBaseFunctions)this.runtimeDtmProxy).CloseAllGUIs();
            }
            catch (RuntimeFrameException e)
            {
                if (Logger.IsErrorEnabled)
                {
                    string message = Resources.CouldNotCloseAllDtmGuis;
                    Logger.Debug(message, e);
                }
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            // Dispose(true) runs first. SuppressFinalize afterwards stops the finalizer from
            // calling Dispose(false) on an object that has already been disposed.
            this.Dispose(true);
            // If this line is removed, the finalizer still runs later, but the disposed flag keeps
            // that second pass from doing anything.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Downloads the parameter contents of the associated DTM.
        /// </summary>
        public void DownloadParameters()
        {
            // from interface factories
            ((IProxyBaseOnline)this.RuntimeDtmProxy).DownloadParameters();
        }

        /// <summary>
        /// Executes a command function.
        /// </summary>
        /// <param name="commandFunction">
        /// The command function to execute.
        /// </param>
        /// <param name="functionParameters">
        /// The function parameters.
        /// </param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists",
            Justification = "Reviewed. Suppression is OK here.")]
        public void ExecuteCommandFunction(CommandFunction commandFunction, FdtList<FunctionArgument> functionParameters)
        {
            // from interface factories
            ((IProxyBaseFunctions)this.RuntimeDtmProxy).ExecuteCommandFunction(commandFunction, functionParameters);
        }

        /// <summary>
        /// Executes the specified function item.
        /// </summary>
        /// <param name="functionItem">
        /// The function to execute.
        /// </param>
        public void ExecuteFunction(FunctionItem functionItem)
        {
            // from interface factories
            ((IProxyBaseFunctions)this.RuntimeDtmProxy).ExecuteFunction(functionItem);
        }

        /// <summary>
        /// Gets custom bus address.
        /// </summary>
        /// <param name="protocolId">
        /// The protocol Id.
        /// </param>
        /// <returns>
        /// The custom bus address, or null if no custom bus address was found.
        /// </returns>
        public string GetCustomBusAddress(Guid protocolId)
        {
            // special implementation, does not exist in interfaces!
            ICustomBusAddress result = this.RuntimeDtmProxy.GetCustomBusAddress(protocolId);

            // A null result from the runtime proxy means it has no custom address for this
            // protocol id. Callers then get null, whereas BusAddress reports a missing address as
            // string.Empty.
            if (result != null)
            {
                return this.RuntimeDtmProxy.GetCustomBusAddress(protocolId).DisplayAddress;
            }

            return null;
        }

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
        public string GetReport(int reportId, Uri directoryPath)
        {
            // Unlike the overload with a style sheet, this one does not catch anything. Exceptions
            // from the cast or from the runtime proxy reach the caller unchanged.
            return ((IProxyBaseFunctions)this.RuntimeDtmProxy).GetReport(reportId, directoryPath);
        }

        /// <summary>
        /// Gets a report generated by a function.
        /// </summary>
        /// <param name="directoryPath">
        /// The directory path to where the reports should be transfered.
        /// </param>
        /// <param name="reportId">
        /// The report Id.
        /// </param>
        /// <param name="styleSheet">
        /// The style sheet for the report.
        /// </param>
        /// <returns>
        /// The source code of the report.
        /// </returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "OK here.")]
        public string GetReport(int reportId, Uri directoryPath, string styleSheet)
        {
            try
            {
                // The style sheet is only passed on to FDT 1.2.x proxies. Every other proxy
                // receives the two-argument call, so styleSheet is ignored without notice.
                IFDT12xDTMProxy fdt12XDTMProxy = this.RuntimeDtmProxy as IFDT12xDTMProxy;
                if (fdt12XDTMProxy != null)
                {
                    return fdt12XDTMProxy.GetReport(reportId, directoryPath, styleSheet);
                }

                return ((IProxyBaseFunctions)this.RuntimeDtmProxy).GetReport(reportId, directoryPath);
            }
            catch (Exception e)
            {
                // Every exception is caught here, including an InvalidCastException when the proxy
                // does not implement IProxyBaseFunctions. It becomes string.Empty, so callers
                // cannot tell a failure from an empty report. The two-argument GetReport overload
                // lets the same exceptions reach the caller.
                if (Logger.IsDebugEnabled)
                {
                    string message = Resources.ErrorDuringGenerationOfdtmReport;
                    Logger.Debug(message, e);
                }

                // Exceptions eaten due to improper exception semantic in ReportSettableBehavior.
                return string.Empty;
            }
        }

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
        public void GoOnline(ConnectMode connectMode)
        {
            // Any exception, whatever its type, is rethrown as FdtException with the original as
            // InnerException. Callers only need to catch FdtException, and they inspect
            // InnerException for the cause.
            try
            {
                ((IProxyBaseOnline)this.runtimeDtmProxy).GoOnline(connectMode);
            }
            catch (Exception e)
            {
                throw new FdtException(Resources.CouldNotGoOnline, e);
            }
        }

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
        public void GoOnline(ConnectMode connectMode, string parentNodeId)
        {
            // This wraps exceptions the same way as the single-argument overload. The parent node
            // id is passed on as given, and null or empty values are not checked here.
            try
            {
                ((IProxyBaseOnline)this.runtimeDtmProxy).GoOnline(connectMode, parentNodeId);
            }
            catch (Exception e)
            {
                throw new FdtException(Resources.CouldNotGoOnline, e);
            }
        }

        /// <summary>
        /// Tells the DTM to end the connection to the connected device.
        /// </summary>
        /// <param name="force">
        /// If set to <c>true</c>, a disabled overruling FDT Frame is ignored and the communication is aborted.
        /// </param>
        /// <exception cref="FdtException">
        /// Is thrown when the DTM cannot go offline.
        /// </exception>
        public void GoOffline(bool force)
        {
            // This wraps exceptions the same way as GoOnline.
            try
            {
                ((IProxyBaseOnline)this.runtimeDtmProxy).GoOffline(force);
            }
            catch (Exception e)
            {
                throw new FdtException(Resources.CouldNotGoOffline, e);
            }
        }

        /// <summary>
        /// Tells the DTM to show the DTM GUI.
        /// </summary>
        /// <returns>
        /// Information whether calling the method was successful.
        /// </returns>
        public bool OpenGui()
        {
            // from interface factories
            return ((IProxyBaseFunctions)this.runtimeDtmProxy).OpenGUI(false);
        }

        /// <summary>
        /// Tells the DTM to show the DTM GUI for the specified application id.
        /// </summary>
        /// <param name="applicationId">
        /// The application id specified in XML schema DTM Application Info.
        /// </param>
        /// <returns>
        /// Information whether calling the method was successful.
        /// </returns>
        public bool OpenGui(global::Fdt.Dtm.Functions.ApplicationId applicationId)
        {
            // from interface factories
            return ((IProxyBaseFunctions)this.runtimeDtmProxy).OpenGUI(applicationId);
        }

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
        public bool OpenGui(bool modal)
        {
            // from interface factories
            return ((IProxyBaseFunctions)this.runtimeDtmProxy).OpenGUI(modal);
        }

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
        public bool OpenGui(global::Fdt.Dtm.Functions.ApplicationId applicationId, bool modal)
        {
            // from interface factories
            return ((IProxyBaseFunctions)this.runtimeDtmProxy).OpenGUI(applicationId, modal);
        }

        /// <summary>
        /// Saves the modified DTM's parameters.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design", 
            "CA1031:DoNotCatchGeneralExceptionTypes", 
            Justification = "OK here.")]
        public void SaveDtm()
        {
            // Every exception is logged and swallowed. A failed save is therefore visible only in
            // the log, never to the caller.
            try
            {
                // from base proxy
                ((IDTMProxyBase)this.runtimeDtmProxy).Save();
            }
            catch (Exception e)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(Resources.SaveDtmFailed, e);
                }
            }
        }

        /// <summary>
        /// Sets the "Bus Address" Property for children, if the DTM supports modules.
        /// </summary>
        /// <param name="childIds">
        /// The attribute "ChildId" of all child DTMs the topology.
        /// </param>
        public void SetChildBusAddresses(string[] childIds)
        {
            // The array is passed on as given. Null or empty arrays are not checked here.
            this.runtimeDtmProxy.SetChildBusAddresses(childIds);
        }

        /// <summary>
        /// Uploads the parameter contents of the associated DTM.
        /// </summary>
        public void UploadParameters()
        {
            // from interface factories
            ((IProxyBaseOnline)this.RuntimeDtmProxy).UploadParameters();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Disposes of all resources.
        /// </summary>
        /// <param name="disposing">
        /// Indicates whether the object is disposing.
        /// </param>
        private void Dispose(bool disposing)
        {
            // The guard makes a second call do nothing, whether the caller is Dispose(), the
            // finalizer or both. The runtime proxy is released only by Dispose(), not from the
            // finalizer.
            if (!this.disposed && disposing)
            {
                // dispose of other objects
                if (this.runtimeDtmProxy != null)
                {
                    ((IDisposable)this.runtimeDtmProxy).Dispose();
                    // Each removal mirrors a subscription in the constructor, one for one.
                    // Removing a handler that was never added has no effect on a .NET event, so a
                    // list that grows longer than the constructor's does not throw. A list that is
                    // shorter leaves handlers attached.
                    this.runtimeDtmProxy.Events.DTMStateChanged -= this.HandleDtmStateChanged;
#pragma warning disable 612
                    this.runtimeDtmProxy.Events.DTMFunctionChanged -= this.HandleDtmFunctionChanged;
#pragma warning restore 612
                    this.runtimeDtmProxy.Events.DTMProgress -= this.HandleDtmProgress;
                    this.runtimeDtmProxy.Events.DTMUploadFinished -= this.HandleDtmUploadFinished;
                    this.runtimeDtmProxy.Events.DTMDownloadFinished -= this.HandleDtmDownloadFinished;
                    this.runtimeDtmProxy.Events.DTMAuditTrail -= this.HandleDtmAuditTrail;
                    this.runtimeDtmProxy.Events.DTMAuditTrailEnd -= this.HandleDtmAuditTrailEnd;
                    this.runtimeDtmProxy.Events.DTMAuditTrailStart -= this.HandleDtmAuditTrailStart;
                    this.runtimeDtmProxy.Events.DTMChanged -= this.HandleDtmChanged;
                    this.runtimeDtmProxy.Events.DTMChannelFunctionChanged -= this.HandleDtmChannelFunctionChanged;
#pragma warning disable 612
                    this.runtimeDtmProxy.Events.DTMDeviceDataListChanged -= this.HandleDtmDeviceDataListChanged;
#pragma warning restore 612
                    this.runtimeDtmProxy.Events.DTMDeviceTypeInfoChanged -= this.HandleDtmDeviceTypeInfoChanged;
                    this.runtimeDtmProxy.Events.DTMError -= this.HandleDtmError;
#pragma warning disable 612
                    this.runtimeDtmProxy.Events.DTMFunctionFinished -= this.HandleDtmFunctionFinished;
#pragma warning restore 612
                    this.runtimeDtmProxy.Events.DTMInstanceDataListChanged -= this.HandleDtmInstanceDataListChanged;
                    this.runtimeDtmProxy.Events.DTMLockChanged -= this.HandleDtmLockChanged;
#pragma warning disable 612
                    this.runtimeDtmProxy.Events.DTMNavigation -= this.HandleDtmNavigation;
#pragma warning restore 612
                    this.runtimeDtmProxy.Events.DTMParameterChanged -= this.HandleDtmParameterChanged;
                    this.runtimeDtmProxy.Events.DTMPrint -= this.HandleDtmPrint;
                }
            }

            // The flag is set even when runtimeDtmProxy is null. Repeated calls therefore stay
            // no-ops in that case too.
            this.disposed = true;
        }

        /// <summary>
        /// Handles the DTM audit trail event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="xmlLogEntry">
        /// The XML log entry.
        /// </param>
        private void HandleDtmAuditTrail(object sender, string dtmId, string xmlLogEntry)
        {
            // The sender from the runtime frame is dropped. Every relayed event names this wrapper
            // as its sender instead.
            this.OnDtmAuditTrail(dtmId, xmlLogEntry);
        }

        /// <summary>
        /// Handles the DTM audit trail end event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmAuditTrailEnd(object sender, string dtmId)
        {
            this.OnDtmAuditTrailEnd(dtmId);
        }

        /// <summary>
        /// Handles the DTM audit trail start event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmAuditTrailStart(object sender, string dtmId)
        {
            this.OnDtmAuditTrailStart(dtmId);
        }

        /// <summary>
        /// Handles the DTM changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmChanged(object sender, string dtmId)
        {
            this.OnDtmChanged(dtmId);
        }

        /// <summary>
        /// Handles the DTM channel function changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="channelPath">
        /// The channel path.
        /// </param>
        private void HandleDtmChannelFunctionChanged(object sender, string dtmId, string channelPath)
        {
            this.OnDtmChannelFunctionChanged(dtmId, channelPath);
        }

        /// <summary>
        /// Handles the DTM device data list changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmDeviceDataListChanged(object sender, string dtmId)
        {
            this.OnDtmDeviceDataListChanged(dtmId);
        }

        /// <summary>
        /// Handles the DTM device type info changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmDeviceTypeInfoChanged(object sender, string dtmId)
        {
            this.OnDtmDeviceTypeInfoChanged(dtmId);
        }

        /// <summary>
        /// Handles the DTM download finished event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="success">
        /// The success.
        /// </param>
        private void HandleDtmDownloadFinished(object sender, string dtmId, bool success)
        {
            this.OnDtmDownloadFinished(dtmId, success);
        }

        /// <summary>
        /// Handles the DTM error event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        private void HandleDtmError(object sender, string dtmId, string message)
        {
            this.OnDtmError(dtmId, message);
        }

        /// <summary>
        /// Handles the DTM function changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmFunctionChanged(object sender, string dtmId)
        {
            this.OnDtmFunctionChanged(dtmId);
        }

        /// <summary>
        /// Handles the DTM function finished event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="functionId">
        /// The function id.
        /// </param>
        /// <param name="success">
        /// The success.
        /// </param>
        /// <param name="functionResult">
        /// The function result.
        /// </param>
        private void HandleDtmFunctionFinished(
            object sender, string dtmId, string functionId, bool success, FunctionResult functionResult)
        {
            this.OnDtmFunctionFinished(dtmId, functionId, success, functionResult);
        }

        /// <summary>
        /// Handles the DTM instance data list changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmInstanceDataListChanged(object sender, string dtmId)
        {
            this.OnDtmInstanceDataListChanged(dtmId);
        }

        /// <summary>
        /// Handles the DTM lock changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="locked">
        /// The locked.
        /// </param>
        /// <param name="lockedByUser">
        /// The locked by user.
        /// </param>
        private void HandleDtmLockChanged(object sender, string dtmId, bool locked, OEMFDTContainer.Runtime.UserInformation lockedByUser)
        {
            // The runtime UserInformation is converted through the host's wrapper factory before
            // the event is raised. This handler therefore depends on Host being set.
            this.OnDtmLockChanged(dtmId, locked, this.Host.WrapperFactory.CreateUserInformation(lockedByUser));
        }

        /// <summary>
        /// Handles the DTM navigation event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmNavigation(object sender, string dtmId)
        {
            this.OnDtmNavigation(dtmId);
        }

        /// <summary>
        /// Handles the parameter changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void HandleDtmParameterChanged(object sender, string dtmId)
        {
            this.OnDtmParameterChanged(dtmId);
        }

        /// <summary>
        /// Handles the DTM print event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="functionId">
        /// The function id.
        /// </param>
        private void HandleDtmPrint(object sender, string dtmId, string functionId)
        {
            this.OnDtmPrint(dtmId, functionId);
        }

        /// <summary>
        /// Handles the DTM progress event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="show">
        /// The show.
        /// </param>
        private void HandleDtmProgress(object sender, string dtmId, int progress, string message, bool show)
        {
            // The progress args are built with this wrapper as their proxy. OnDtmProgress
            // therefore logs the DtmId read through this wrapper, not the dtmId passed in by the
            // runtime event. The progress value is passed on as received, and no range is
            // enforced.
            DtmProgressEventArgs dtmProgressEventArgs = new DtmProgressEventArgs(null, this, progress, message, show);
            this.OnDtmProgress(dtmProgressEventArgs);
        }

        /// <summary>
        /// Handles the DTM state changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="dtmState">
        /// State of the DTM.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        [SuppressMessage(
            "Microsoft.Design", 
            "CA1031:DoNotCatchGeneralExceptionTypes", 
            Justification = "OK here.")]
        private void HandleDtmStateChanged(object sender, string dtmId, DTMStateEnum dtmState, CommunicationError error)
        {
            // This is the only relay handler that catches every exception. An unmapped state makes
            // ConvertRuntimeFrameDtmStateToDtmState throw, and a subscriber of DtmStateChanged can
            // throw as well. Both cases are logged at debug level and dropped, so nothing
            // propagates back to the runtime proxy that raised the event. The other Handle methods
            // let exceptions from their On method and its subscribers pass through unchanged.
            try
            {
                this.OnDtmStateChanged(dtmId, dtmState, error);
            }
            catch (Exception e)
            {
                if (Logger.IsDebugEnabled)
                {
                    string message = Resources.HandlingOfDtmStateChangedEventFailed;
                    Logger.Debug(message, e);
                }
            }
        }

        /// <summary>
        /// Handles the DTM upload finished event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="success">
        /// The success.
        /// </param>
        private void HandleDtmUploadFinished(object sender, string dtmId, bool success)
        {
            this.OnDtmUploadFinished(dtmId, success);
        }

        /// <summary>
        /// Invokes the <see cref="DtmAuditTrail"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="xmlLogEntry">
        /// The XML log entry.
        /// </param>
        private void OnDtmAuditTrail(string dtmId, string xmlLogEntry)
        {
            // The log text is formatted only when debug logging is enabled, so the audit entry is
            // not formatted for nothing at other levels. CurrentUICulture is used because the text
            // comes from localized resources.
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, 
                    Resources.AuditTrailEventOfDtmWithSystemId_Entry_, 
                    dtmId, 
                    xmlLogEntry);
                Logger.Debug(message);
            }

            // The delegate is copied to a local first. A listener that unsubscribes on another
            // thread between the null check and the call then cannot cause a
            // NullReferenceException. Every On method follows this pattern.
            EventHandler<DtmAuditTrailEventArgs> eventHandler = this.DtmAuditTrail;
            if (eventHandler != null)
            {
                // The dtmId from the runtime event is not put into the args. Listeners identify
                // the source through this wrapper, for example through its DtmId.
                eventHandler(
                    this, new DtmAuditTrailEventArgs(null, this, xmlLogEntry));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmAuditTrailEnd"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmAuditTrailEnd(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.AuditTrailEndEventOfDtmWithSystemId_, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmAuditTrailEndEventArgs> eventHandler = this.DtmAuditTrailEnd;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmAuditTrailEndEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmAuditTrailStart"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmAuditTrailStart(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.AuditTrailStartEventOfDtmWithSystemId_, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmAuditTrailStartEventArgs> eventHandler = this.DtmAuditTrailStart;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmAuditTrailStartEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmChanged(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.DtmWithSystemId_HasChanged, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmChangedEventArgs> eventHandler = this.DtmChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmChangedEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmChannelFunctionChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="channelPath">
        /// The channel path.
        /// </param>
        private void OnDtmChannelFunctionChanged(string dtmId, string channelPath)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, 
                    Resources.DtmChannelFunctionSystemId_ChannelPath_HasChanged, 
                    dtmId, 
                    channelPath);
                Logger.Debug(message);
            }

            EventHandler<DtmChannelFunctionChangedEventArgs> eventHandler = this.DtmChannelFunctionChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmChannelFunctionChangedEventArgs(null, this, channelPath));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmDeviceDataListChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmDeviceDataListChanged(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.DeviceDataListOfDtmWithSystemId_HasChanged, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmDeviceDataListChangedEventArgs> eventHandler = this.DtmDeviceDataListChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmDeviceDataListChangedEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmDeviceTypeInfoChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmDeviceTypeInfoChanged(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.DeviceTypeInfoOfDtmWithSystemId_HasChanged, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmDeviceTypeInfoChangedEventArgs> eventHandler = this.DtmDeviceTypeInfoChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmDeviceTypeInfoChangedEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmDownloadFinished"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="success">
        /// The success.
        /// </param>
        private void OnDtmDownloadFinished(string dtmId, bool success)
        {
            if (Logger.IsDebugEnabled)
            {
                // Success is shown through the localized successful and unsuccessful resources, so
                // the log follows the UI language.
                string message = string.Format(
                    CultureInfo.CurrentUICulture, 
                    Resources.DownloadOfDtmWithSystemId_HasBeenFinished_, 
                    dtmId, 
                    success ? Resources.successful : Resources.unsuccessful);
                Logger.Debug(message);
            }

            EventHandler<DtmDownloadFinishedEventArgs> eventHandler = this.DtmDownloadFinished;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmDownloadFinishedEventArgs(null, this, success));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmError"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        private void OnDtmError(string dtmId, string message)
        {
            if (Logger.IsDebugEnabled)
            {
                string debugMessage = string.Format(
                    CultureInfo.CurrentUICulture, 
                    Resources.DtmWithSystemId_ReportedTheError_, 
                    dtmId, 
                    message);
                Logger.Debug(debugMessage);
            }

            EventHandler<DtmErrorEventArgs> eventHandler = this.DtmError;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmErrorEventArgs(null, this, message));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmFunctionChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmFunctionChanged(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.FunctionsOfDtmWithSystemId_HaveChanged, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmFunctionChangedEventArgs> eventHandler = this.DtmFunctionChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmFunctionChangedEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmFunctionFinished"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="functionId">
        /// The function id.
        /// </param>
        /// <param name="success">
        /// The success.
        /// </param>
        /// <param name="functionResult">
        /// The function result.
        /// </param>
        private void OnDtmFunctionFinished(string dtmId, string functionId, bool success, FunctionResult functionResult)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, 
                    Resources.DtmWithSystemId_HasFinishedFunction_Success_, 
                    dtmId, 
                    functionId, 
                    success ? Resources.successful : Resources.unsuccessful);
                Logger.Debug(message);
            }

            EventHandler<DtmFunctionFinishedEventArgs> eventHandler = this.DtmFunctionFinished;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmFunctionFinishedEventArgs(null, this, functionId, success, functionResult));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmInstanceDataListChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmInstanceDataListChanged(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.DtmInstanceDataListOfdtmWithSystemId_HasChanged, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmInstanceDataListChangedEventArgs> eventHandler = this.DtmInstanceDataListChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmInstanceDataListChangedEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmLockChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="locked">
        /// The locked.
        /// </param>
        /// <param name="lockedByUser">
        /// The locked by user.
        /// </param>
        private void OnDtmLockChanged(string dtmId, bool locked, IUserInformation lockedByUser)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.DtmLockOfDtmWithSystemId_HasChanged, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmLockChangedEventArgs> eventHandler = this.DtmLockChanged;
            if (eventHandler != null)
            {
                // The lockedByUser value comes from the wrapper factory, so listeners receive the
                // wrapped user, not the runtime object.
                eventHandler(this, new DtmLockChangedEventArgs(null, this, locked, lockedByUser));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmNavigation"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmNavigation(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.DtmWithSystemId_WantsToBeSelected, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmNavigationEventArgs> eventHandler = this.DtmNavigation;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmNavigationEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmParameterChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        private void OnDtmParameterChanged(string dtmId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.DTMParametersOfDtmWithSystemId_HaveChanged, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmParameterChangedEventArgs> eventHandler = this.DtmParameterChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmParameterChangedEventArgs(null, this));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmPrint"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="functionId">
        /// The function id.
        /// </param>
        private void OnDtmPrint(string dtmId, string functionId)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, Resources.DtmWithSystemId_WantsToStartAPrintOut, dtmId);
                Logger.Debug(message);
            }

            EventHandler<DtmPrintEventArgs> eventHandler = this.DtmPrint;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmPrintEventArgs(null, this, functionId));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmProgress"/> event.
        /// </summary>
        /// <param name="dtmProgressEventArgs">
        /// The DTM progress event args.
        /// </param>
        private void OnDtmProgress(DtmProgressEventArgs dtmProgressEventArgs)
        {
            if (Logger.IsDebugEnabled)
            {
                string message = string.Format(
                    CultureInfo.CurrentUICulture, 
                    Resources.ProgressOfDtmWithSystemId_HasChangedPercentage_, 
                    dtmProgressEventArgs.DtmProxy.DtmId, 
                    dtmProgressEventArgs.Progress);
                Logger.Debug(message);
            }

            EventHandler<DtmProgressEventArgs> eventHandler = this.DtmProgress;
            if (eventHandler != null)
            {
                // Listeners receive a new args instance carrying the same progress, message and
                // show values, not the object built in HandleDtmProgress.
                eventHandler(
                    this, 
                    new DtmProgressEventArgs(
                        null, this, dtmProgressEventArgs.Progress, dtmProgressEventArgs.Message, dtmProgressEventArgs.Show));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmStateChanged"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="dtmState">
        /// State of the DTM.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        private void OnDtmStateChanged(string dtmId, DTMStateEnum dtmState, CommunicationError error)
        {
            // The state is converted before logging and before raising. An unmapped DTMStateEnum
            // value therefore throws ArgumentOutOfRangeException here, writes no log entry and
            // raises no event. HandleDtmStateChanged then absorbs the exception.
            DtmState convertedDtmState = ConvertRuntimeFrameDtmStateToDtmState(dtmState);

            if (Logger.IsDebugEnabled)
            {
                string message;

                // Both a null error and an error whose Description is null lead to the message
                // without error text. An empty Description still selects the format that includes
                // an error.
                string errorMessage = null;
                if (error != null)
                {
                    errorMessage = error.Description;
                }

                // When no error text is available, the shorter format string is used, so the
                // message gets no empty error part.
                if (errorMessage == null)
                {
                    message = string.Format(
                        CultureInfo.CurrentUICulture,
                        Resources.StateOfDtmWithSystemId_HasChangedTo_,
                        dtmId,
                        convertedDtmState);
                }
                else
                {
                    message = string.Format(
                        CultureInfo.CurrentUICulture, 
                        Resources.StateOfDtmWithSystemId_HasChangedTo_Error_, 
                        dtmId, 
                        convertedDtmState, 
                        errorMessage);
                }

                Logger.Debug(message);
            }

            EventHandler<DtmStateEventArgs> eventHandler = this.DtmStateChanged;
            if (eventHandler != null)
            {
                // The CommunicationError goes only into the debug log. Listeners receive the
                // converted state alone.
                eventHandler(this, new DtmStateEventArgs(null, this, convertedDtmState));
            }
        }

        /// <summary>
        /// Invokes the <see cref="DtmUploadFinished"/> event.
        /// </summary>
        /// <param name="dtmId">
        /// The DTM id.
        /// </param>
        /// <param name="success">
        /// The success.
        /// </param>
        private void OnDtmUploadFinished(string dtmId, bool success)
        {
            if (Logger.IsDebugEnabled)
            {
                // This mirrors the download message, and the success flag is formatted through the
                // same two resources.
                string message = string.Format(
                    CultureInfo.CurrentUICulture, 
                    Resources.UploadOfDtmWithSystemId_HasBeenFinishedSuccess_, 
                    dtmId, 
                    success ? Resources.successful : Resources.unsuccessful);
                Logger.Debug(message);
            }

            EventHandler<DtmUploadFinishedEventArgs> eventHandler = this.DtmUploadFinished;
            if (eventHandler != null)
            {
                eventHandler(this, new DtmUploadFinishedEventArgs(null, this, success));
            }
        }
        #endregion
    }
}
