using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.XPath;
using LANLAVAN.BRAMENO.Fdt.EventArguments;
using LANLAVAN.BRAMENO.Fdt.InteractionManagers;
using LANLAVAN.BRAMENO.Fdt.Progress;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Fdt.Scanning;
using LANLAVAN.BRAMENO.Helpers;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Reporting;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Exceptions;
using FunctionInfo = Fdt.Dtm.Functions.FunctionInfo;
using IFunctionActivationInfo = Fdt.Dtm.Functions.IFunctionActivationInfo;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    ///     The wrapper class representing a DTM instance (hardware device) 
    ///     in the network topology.
    /// </summary>
    public partial class FdtNetworkTopologyNodeDtm : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeDtm
    {
        private EventHandler<DtmNavigationEventArgs> dtmNavigation;
        private EventHandler<DtmParameterChangedEventArgs> dtmParameterChanged;
        private EventHandler<DtmPrintEventArgs> dtmPrint;
        private EventHandler<DtmProgressEventArgs> dtmProgress;
        private EventHandler<DtmStateEventArgs> dtmStateChanged;
        private EventHandler<DtmUploadFinishedEventArgs> dtmUploadFinished;
        private EventHandler progressItemChanged;

        /// <summary>
        ///     Navigation event.
        /// </summary>
        public event EventHandler<DtmNavigationEventArgs> DtmNavigation
        {
            add { dtmNavigation += value; }
            remove { dtmNavigation -= value; }
        }

        /// <summary>
        ///     Event raised after changing parameters by the DTM.
        /// </summary>
        public event EventHandler<DtmParameterChangedEventArgs> DtmParameterChanged
        {
            add { dtmParameterChanged += value; }
            remove { dtmParameterChanged -= value; }
        }

        /// <summary>
        ///     Print event.
        /// </summary>
        public event EventHandler<DtmPrintEventArgs> DtmPrint
        {
            add { dtmPrint += value; }
            remove { dtmPrint -= value; }
        }
        
        /// <summary>
        ///     Progress event raised by the DTM.
        /// </summary>
        public event EventHandler<DtmProgressEventArgs> DtmProgress
        {
            add { dtmProgress += value; }
            remove { dtmProgress -= value; }
        }
        
        /// <summary>
        ///     DTM state event, triggered whenever a state change is being 
        ///     detected.
        /// </summary>
        public event EventHandler<DtmStateEventArgs> DtmStateChanged
        {
            add { dtmStateChanged += value; }
            remove { dtmStateChanged -= value; }
        }

        /// <summary>
        ///     Event raised when an upload has been finished. 
        /// </summary>
        public event EventHandler<DtmUploadFinishedEventArgs> DtmUploadFinished
        {
            add { dtmUploadFinished += value; }
            remove { dtmUploadFinished -= value; }
        }

        /// <summary>
        ///     The DTM's <see cref="ProgressItem"/> has changed.
        /// </summary>
        public event EventHandler ProgressItemChanged
        {
            add { progressItemChanged += value; }
            remove { progressItemChanged -= value; }
        }

        /// <summary>
        ///     Gets the <see cref="IDtmDeviceTypeInfo"/> associated with that particular device DTM.
        /// </summary>
        public IDtmDeviceTypeInfo AssignedDtmDeviceType
        {
            get
            {
                // for an FDT frame there is only one catalog (ActiveCatalog)

                return FdtContainer.ActiveDtmCatalog.QueryDtmDeviceTypeByDtmTypeInfoProvider(DtmTypeInfo);
            }
        }

        /// <summary>
        ///     Gets the <see cref="ReportInfo"/> object.
        /// </summary>
        public ReportInfo AvailableReports
        {
            // Like most proxy-backed members, this opens the DTM on first access; DtmProxy is null
            // until OpenDtm has run.
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                return DtmProxy.AvailableReports;
            }
        }

        /// <summary>
        ///     Gets the blocks.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeBlock> Blocks
        {
            get
            {
                // Each of these child filters materializes a list so callers get a snapshot
                // instead of a query that is re-run on Children.
                IEnumerable<IFdtNetworkTopologyNodeBlock> blocks =
                    from child in Children
                    where child is IFdtNetworkTopologyNodeBlock
                    select child as IFdtNetworkTopologyNodeBlock;
                return blocks.ToList();
            }
        }

        /// <summary>
        ///     Gets or sets the bus address of the device (DTM).
        /// </summary>
        public string BusAddress
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }
                
                // A frame failure while reading the address is turned into an empty string, so
                // CommunicationPath and other callers get a name without address instead of an
                // exception. The setter does not catch, so write failures still propagate.
                try
                {
                    return DtmProxy.BusAddress;
                }
                catch (RuntimeFrameException)
                {
                    return String.Empty;
                }
            }

            set
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                DtmProxy.BusAddress = value;
            }
        }

        /// <summary>
        ///     Gets the children DTMs of communication
        ///     channels.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeDtm> ChildDtms
        {
            get
            {
                var collection = 
                    new Collection<IFdtNetworkTopologyNodeDtm>();

                // Flattens the child DTMs of all comm channels in channel order; a snapshot is
                // returned, so later tree changes are not reflected.
                foreach (var dtm in CommChannels.SelectMany(commChannel => commChannel.ChildDtms))
                {
                    collection.Add(dtm);
                }

                var result = collection.ToList();

                return result;
            }
        }

        /// <summary>
        ///     Gets the communication channels associated with that particular
        ///     DTM.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeCommChannel> CommChannels
        {
            get
            {
                IEnumerable<IFdtNetworkTopologyNodeCommChannel> commChannels =
                    from child in Children
                    where child is IFdtNetworkTopologyNodeCommChannel
                    select child as IFdtNetworkTopologyNodeCommChannel;
                return commChannels.ToList();
            }
        }

        /// <summary>
        ///     Gets the communication path of the current <see cref="IFdtNetworkTopologyNodeDtm"/>.
        /// </summary>
        public string CommunicationPath
        {
            get
            {
                IFdtNetworkTopologyNodeDtm parentDtm = ParentDtm;
                StringBuilder result = new StringBuilder();
                // Reading BusAddress may open the DTM as a side effect.
                string address = BusAddress;

                // A child DTM builds its path recursively from the parent DTM's path plus the
                // channel name, e.g. parent path, delimiter, channel name, delimiter, then this
                // node. A node without a parent DTM uses only its direct parent's name as a
                // prefix.
                if (parentDtm != null)
                {
                    result.Append(parentDtm.CommunicationPath);
                    result.Append(Resources.CommunicationPathDelimiter);
                    result.Append(ParentChannel.Name);
                    result.Append(Resources.CommunicationPathDelimiter);
                }
                else if (Parent != null)
                {
                    result.Append(Parent.Name);
                    result.Append(Resources.CommunicationPathDelimiter);
                }

                // An empty address, including one from a failed read, drops the address part and
                // leaves the bare name.
                if (!String.IsNullOrEmpty(address))
                {
                    result.AppendFormat(
                        CultureInfo.CurrentUICulture,
                        Resources.CommunicationPathNameAddressFormat, 
                        Name,
                        address);
                }
                else
                {
                    result.Append(Name);
                }

                return result.ToString();
            }
        }

        /// <summary>
        ///     Gets the <see cref="IPhysicalDeviceIdentification"/> containing the
        ///     latest device identification information.
        /// </summary>
        public IPhysicalDeviceIdentification CurrentPhysicalDeviceIdentification
        {
            get
            {
                // Asks for at most one entry up to now; the first element is taken as the latest
                // identification. An empty result gives null.
                var identifications = Host.FdtProjectManager.GetHistoricalPhysicalDeviceIdentifications(this, DateTime.Now, 1);

                if (identifications.Count > 0)
                {
                    return identifications[0];
                }

                return null;
            }
        }

        /// <summary>
        ///     Gets the default function id.
        /// </summary>
        public string DefaultFunctionId
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }
                
                return DtmProxy.DefaultFunctionId;
            }
        }

        /// <summary>
        ///     Gets the device DTMs.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeDtmDevice> DeviceDtms
        {
            get
            {
                IEnumerable<IFdtNetworkTopologyNodeDtmDevice> result =
                    from child in ChildDtms
                    where child is IFdtNetworkTopologyNodeDtmDevice
                    select child as IFdtNetworkTopologyNodeDtmDevice;
                return result.ToList();
            }
        }

        /// <summary>
        ///     The device bitmap - for example to identify an appropriate
        ///     DTM for a certain device in user interfaces etc.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "OK here.")]
        public Icon DeviceIcon
        {
            // Any failure while getting the icon gives null, so callers must handle a missing
            // icon.
            get
            {
                try
                {
                    return runtimeFrameDtmListItem.DeviceIcon;
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        ///     Gets the <see cref="FunctionInfo"/> object.
        /// </summary>
        public FunctionInfo DtmFunctions
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }
                
                return DtmProxy.DtmFunctions;
            }
        }

        /// <summary>
        ///     Gets the UUID for this DTM.
        /// </summary>
        public string DtmId
        {
            get
            {
                return runtimeFrameDtmListItem.DTMID;
            }
        }

        /// <summary>
        ///     Gets DTM specific parameter values.
        /// </summary>
        public IXPathNavigable DtmParameters
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                return DtmProxy.DtmParameters;
            }
        }

        /// <summary>
        ///     Gets or sets DTM specific parameter values.
        /// </summary>
        public string DtmParametersString
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                return DtmProxy.DtmParametersString;
            }

            set
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                DtmProxy.DtmParametersString = value;
            }
        }

        /// <summary>
        ///     Gets the process id of the DTM process or a DTM dependent 
        ///     unique id.
        /// </summary>
        public int DtmProcessId
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                return DtmProxy.DtmProcessId;
            }
        }
        
        /// <summary>
        ///     Gets the proxy to the DTM.
        /// </summary>
        public IDtmProxy DtmProxy
        {
            get
            {
                return dtmProxy;
            }
        }

        /// <summary>
        ///     Gets the DTM's current state.
        /// </summary>
        public DtmState DtmState
        {
            // Unlike the other proxy-backed members, state and GUI queries never open the DTM; a
            // closed DTM is reported as NotUploaded.
            get
            {
                if (!IsDtmOpen)
                {
                    return DtmState.NotUploaded;
                }

                return DtmProxy.DtmState;
            }
        }

        /// <summary>
        ///     Gets the <see cref="IDtmTypeInfoProvider"/> associated with that particular device.
        /// </summary>
        public IDtmTypeInfoProvider DtmTypeInfo
        {
            // Created once on first use and cached; later changes to the list item's type info are
            // not picked up.
            get
            {
                return 
                    dtmTypeInfo
                        ?? (dtmTypeInfo = Host.WrapperFactory.CreateDtmTypeInfoProvider(RuntimeFrameDtmListItem.DTMTypeInfo));
            }
        }

        /// <summary>
        ///     Gets the corresponding FDT version for that particular device.
        /// </summary>
        public FDTVersion FdtVersion
        {
            get
            {
                return RuntimeFrameDtmListItem.DTMTypeInfo.SupportedFDTVersion;
            }
        }

        /// <summary>
        ///     Gets the gateway DTMs.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeDtmGateway> GatewayDtms
        {
            get
            {
                IEnumerable<IFdtNetworkTopologyNodeDtmGateway> result =
                    from child in ChildDtms
                    where child is IFdtNetworkTopologyNodeDtmGateway
                    select child as IFdtNetworkTopologyNodeDtmGateway;
                return result.ToList();
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the host system contains blocks.
        /// </summary>
        public bool HasBlocks
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                return DtmProxy.HasBlocks;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the host system contains 
        ///     communication channels.
        /// </summary>
        public bool HasCommChannels
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                return DtmProxy.HasCommChannels;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the host system contains
        ///     modules.
        /// </summary>
        public bool HasModules
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                return DtmProxy.HasModules;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether a progress item is available.
        /// </summary>
        public bool HasProgressItem
        {
            get
            {
                // Depends only on the progress receiver, not on whether the DTM is open.
                return progressEventReceiver.ProgressItem != null;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the device identification
        ///     area should be hidden on user interface functions invoked by the
        ///     DTM.
        /// </summary>
        public bool HideIdentificationAreaOnUIFunctions
        {
            get
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                return DtmProxy.HideIdentificationAreaOnUIFunctions;
            }

            set
            {
                if (!IsDtmOpen)
                {
                    OpenDtm();
                }

                DtmProxy.HideIdentificationAreaOnUIFunctions = value;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the DTM's current state is 'busy' - like
        ///     uploading.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return DtmState == DtmState.Busy;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the DTM has been opened.
        /// </summary>
        public bool IsDtmOpen
        {
            // Open is defined only by the proxy being set; there is no separate flag to keep in
            // step.
            get
            {
                return dtmProxy != null;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether GUI is being displayed.
        /// </summary>
        public bool IsGuiOpened
        {
            // Returns false for a closed DTM instead of opening it just to ask.
            get
            {
                if (!IsDtmOpen)
                {
                    return false;
                }

                return DtmProxy.IsGuiOpened;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the host system is in a state where most user
        ///     interactions can be expected.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return IsDtmOpen && DtmProxy.IsOnline;
            }
        }

        /// <summary>
        ///     Gets the possibly estimated <see cref="IDtmDeviceTypeInfo"/> object, 
        ///     based on the previously read <see cref="IPhysicalDeviceIdentification"/> data.
        /// </summary>
        public IMatchingDtmDeviceType MatchingAssignedDeviceType
        {
            get
            {
                if (AssignedDtmDeviceType != null)
                {
                    // The quality level is set to 8, because in this case the 
                    // FDT container did not perform any device identification process.
                    // Hence the DTM - compared to the device type info - is not 
                    // verified and the quality level is not defined and set to the worst possible quality of 8.
                    // See FDT 1.2 spec part 1, chapter 4.4.2.3 for more details.
                    int qualityLevel = 8;
                    bool isDtmDeviceTypeCompatible = false;
                    ReadOnlyCollection<IDeviceIdentificationItem> deviceIdentificationDetails =
                        new ReadOnlyCollection<IDeviceIdentificationItem>(
                            new Collection<IDeviceIdentificationItem>());

                    // The historical lookup runs again on each read of the property, so the null
                    // check and the use below may see different data if identifications are added
                    // in between.
                    if (CurrentPhysicalDeviceIdentification != null)
                    {
                        deviceIdentificationDetails =
                            CurrentPhysicalDeviceIdentification.IdentificationItems;
                    }

                    // Without required protocols no protocol handler can rate the match, so the
                    // result keeps quality 8 and is reported as not compatible.
                    if (AssignedDtmDeviceType.RequiredProtocols.Count > 0)
                    {
                        IDtmProtocol requiredProtocol = ProtocolToBeUsedForCommunication;
                        // No shared protocol with the parent means no match can be computed at
                        // all, so null is returned instead of a quality-8 entry.
                        if (requiredProtocol == null)
                        {
                            return null;
                        }

                        var actualProtocol =
                            Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
                                requiredProtocol.ProtocolId.ToString());

                        // An unregistered protocol handler leaves the defaults in place: quality
                        // 8, not compatible, with whatever identification items were found.
                        if (actualProtocol != null)
                        {
                            qualityLevel =
                                actualProtocol.DetermineQualityLevel(
                                    AssignedDtmDeviceType, deviceIdentificationDetails);

                            // Compatibility is judged using the quality level just computed, so
                            // this must follow DetermineQualityLevel.
                            isDtmDeviceTypeCompatible =
                                actualProtocol.IsDtmDeviceTypeCompatible(
                                    AssignedDtmDeviceType,
                                    deviceIdentificationDetails,
                                    qualityLevel);
                        }
                    }

                    var matchingAssignedDevice =
                        new MatchingDtmDeviceType(
                            AssignedDtmDeviceType,
                            qualityLevel,
                            isDtmDeviceTypeCompatible,
                            deviceIdentificationDetails);

                    return matchingAssignedDevice;
                }

                return null;
            }
        }

        /// <summary>
        ///     Gets a collection of <see cref="IMatchingDtmDeviceType"/> that
        ///     possibly match with the physical registered device - which 
        ///     was previously identified.
        ///     Ordered by best match.
        /// </summary>
        public ReadOnlyCollection<IMatchingDtmDeviceType> MatchingDeviceTypes
        {
            get
            {
                IPhysicalDeviceIdentification physicalDeviceIdentification = 
                    CurrentPhysicalDeviceIdentification;

                // Once the device has been identified, its stored matches take priority; the
                // catalog is only searched when no identification exists.
                if (physicalDeviceIdentification != null)
                {
                    return 
                        physicalDeviceIdentification.MatchingDeviceTypes;
                }

                // With no assigned type or no required protocols there is nothing to select a
                // protocol handler by, so an empty list is returned, never null.
                if (AssignedDtmDeviceType != null &&
                    AssignedDtmDeviceType.RequiredProtocols.Count > 0)
                {
                    var requiredProtocol = ProtocolToBeUsedForCommunication;
                    if (requiredProtocol == null)
                    {
                        return 
                            new ReadOnlyCollection<IMatchingDtmDeviceType>(
                                new Collection<IMatchingDtmDeviceType>());
                    }

                    var actualProtocol =
                        Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
                            requiredProtocol.ProtocolId.ToString());

                    if (actualProtocol != null)
                    {
                        // No identification items are passed here (null), so the handler ranks the
                        // whole active catalog without device data.
                        return actualProtocol.GetListOfMatchingDtmDeviceTypes(
                            null,
                            Host.FdtContainer.ActiveDtmCatalog.DtmDeviceTypes);
                    }
                }

                return 
                    new ReadOnlyCollection<IMatchingDtmDeviceType>(
                        new Collection<IMatchingDtmDeviceType>());
            }
        }

        /// <summary>
        ///     Gets the modules.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeModule> Modules
        {
            get
            {
                IEnumerable<IFdtNetworkTopologyNodeModule> modules =
                    from child in Children
                    where child is IFdtNetworkTopologyNodeModule
                    select child as IFdtNetworkTopologyNodeModule;
                return modules.ToList();
            }
        }

        /// <summary>
        ///     Gets the communication channel - or <code>null</code> if the
        ///     current device does not have a parent communication channel.
        /// </summary>
        public IFdtNetworkTopologyNodeCommChannel ParentChannel
        {
            get
            {
                return Parent as IFdtNetworkTopologyNodeCommChannel;
            }
        }

        /// <summary>
        ///     Gets the parent DTM - or <code>null</code> if the
        ///     current device does not have a parent communication channel.
        /// </summary>
        public IFdtNetworkTopologyNodeDtm ParentDtm
        {
            get
            {
                if (ParentChannel == null)
                {
                    return null;
                }

                // Null when the channel's parent is not a DTM as well as when there is no parent
                // channel.
                return ParentChannel.Parent as IFdtNetworkTopologyNodeDtm;
            }
        }

        /// <summary>
        ///     Gets the collection of <see cref="PhysicalDeviceIdentification"/> associated with that 
        ///     particular device DTM.
        /// </summary>
        public ReadOnlyCollection<IPhysicalDeviceIdentification> PhysicalDeviceIdentifications
        {
            get
            {
                // Int32.MaxValue serves as "no limit", returning every recorded identification up
                // to now.
                return Host.FdtProjectManager.GetHistoricalPhysicalDeviceIdentifications(this, DateTime.Now, Int32.MaxValue);
            }
        }

        /// <summary>
        ///     Gets the process channels.
        /// </summary>
        public IEnumerable<IFdtNetworkTopologyNodeProcessChannel> ProcessChannels
        {
            get
            {
                IEnumerable<IFdtNetworkTopologyNodeProcessChannel> channels =
                    from child in Children
                    where child is IFdtNetworkTopologyNodeProcessChannel
                    select child as IFdtNetworkTopologyNodeProcessChannel;
                return channels.ToList();
            }
        }

        /// <summary>
        ///     Gets a <see cref="Object"/> that is the context required in proper
        ///     process handling, for example recognition of which DTM a progress is being monitored.
        /// </summary>
        /// <remarks>
        ///     For some types, the progress or process context or both will appear to be same object;
        ///     for others these may be distinct.  The handling is entirely dependent on the real
        ///     implementation.
        /// </remarks>
        public object ProgressContext
        {
            // The node itself serves as the progress context, so progress handlers can identify
            // the DTM by reference.
            get { return this; }
        }

        /// <summary>
        ///     Gets the object which offers access to the progress monitoring and control.
        /// </summary>
        public IProgressItem ProgressItem
        {
            get { return progressEventReceiver.ProgressItem; }
        }

        /// <summary>
        ///     Gets the translatable string representation of the <see cref="ProgressTitle"/>.
        /// </summary>
        public ITranslatableString ProgressTitle
        {
            get
            {
                // Currently, the wrapper-implementation does not support the 
                // translatable string feature of FDT 1.2 DTMs.
                return new TranslatableString(Name);
            }
        }

        /// <summary>
        ///     Gets a value indicating the protocol that is used for communication 
        ///     between the DTM device type and the DTM device.
        /// </summary>
        public IDtmProtocol ProtocolToBeUsedForCommunication
        {
            get
            {
                // Without a parent DTM (no comm channel above this node) there is no protocol to
                // share, so null is returned. The first required
                // protocol (in RequiredProtocols order) that the parent's device type also
                // supports wins, e.g. required {A, B} against supported {B, A} yields A.
                var parentDtm = ParentDtm;
                if (parentDtm == null)
                {
                    return null;
                }

                var dtmDeviceTypeSupportedProtocols = parentDtm.AssignedDtmDeviceType.SupportedProtocols;

                foreach (var requiredProtocol in AssignedDtmDeviceType.RequiredProtocols)
                {
                    var protocol = requiredProtocol;

                    var matchingSupportedProtocols =
                        from supportedProtocol in dtmDeviceTypeSupportedProtocols
                        where supportedProtocol.ProtocolId == protocol.ProtocolId
                        select supportedProtocol;

                    if (matchingSupportedProtocols.FirstOrDefault() != null)
                    {
                        return requiredProtocol;
                    }
                }

                // Null means no required protocol is supported by the parent; callers treat this
                // as "cannot match" rather than an error.
                return null;
            }
        }
        
        /// <summary>
        ///     Gets runtimeformes DTM list item.
        /// </summary>
        public IDTMListItem RuntimeFrameDtmListItem
        {
            get
            {
                return runtimeFrameDtmListItem;
            }
        }

        /// <summary>
        ///     Gets runtimeformes DTM topology node.
        /// </summary>
        public IDTMTopologyNode RuntimeFrameDtmTopologyNode
        {
            get
            {
                return runtimeFrameDtmTopologyNode;
            }
        }

        /// <summary>
        ///     Gets the serial number for the current DTM
        ///     (if available).
        /// </summary>
        public string SerialNumber
        {
            get
            {
                // A missing serial number identification gives an empty string, never null.
                var deviceId = SerialNumberIdentification;
                if (deviceId != null)
                {
                    return deviceId.Value;
                }

                return String.Empty;
            }
        }
    }
}
