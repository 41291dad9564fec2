using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// Item for the scan result. It contains the data found during the scan and collect them additionally in a textual representation.
    /// It also contains the possible actions to be performed and which action is selected.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class ScanResultItem : IScanResultItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResultItem"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="commChannel">The communication channel.</param>
        /// <param name="address">The bus address.</param>
        /// <param name="silent">if set to <c>true</c> [silent].</param>
        protected ScanResultItem(IFdtContainerHost host, IFdtNetworkTopologyNodeCommChannel commChannel, string address, bool silent)
        {
            // Every item starts in the unknown state. The state object gets both the host and this
            // item, so host must be assigned before it.
            this.host = host;
            this.commChannel = commChannel;
            Address = address;
            State = new ScanResultItemStateUnknown(host, this);
            Silent = silent;
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="ScanResultItem"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="commChannel">The communication channel.</param>
        /// <param name="address">The bus address.</param>
        /// <param name="silent">if set to <c>true</c> [silent].</param>
        /// <param name="existingDevice">The existing device.</param>
        protected ScanResultItem(IFdtContainerHost host, IFdtNetworkTopologyNodeCommChannel commChannel, string address, bool silent, IFdtNetworkTopologyNodeDtm existingDevice)
        {
            this.host = host;
            this.commChannel = commChannel;
            Address = address;
            State = new ScanResultItemStateUnknown(host, this);
            Silent = silent;
            // Only this constructor sets existingDevice. Items made by the other constructor have
            // none, so OfflineTag shows "-".
            this.existingDevice = existingDevice;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ScanResultItem"/> class.
        /// </summary>
        ~ScanResultItem()
        {
            // The finalizer passes false, so State is not disposed and references are not cleared
            // from the finalizer thread. It only marks the item as disposed.
            Dispose(false);
        }

        /// <summary>
        /// Gets the bus address found during the scan.
        /// </summary>
        /// <value>
        /// The bus address.
        /// </value>
        public string Address { get; protected set; }

        /// <summary>
        /// Gets the bus protocol id.
        /// </summary>
        /// <value>
        /// The bus protocol id.
        /// </value>
        public string BusProtocolId
        {
            get
            {
                // The abstract identification list is queried again on every read. The first entry
                // with this Id wins. Missing entries give an empty string rather than null.
                var busProtocolId = PhysicalDeviceIdentifications.Where(deviceIdentification => deviceIdentification.Id == "IdBusProtocolId");
                var deviceIdentificationItem = busProtocolId.FirstOrDefault();
                return deviceIdentificationItem == null ? string.Empty : deviceIdentificationItem.Value;
            }
        }
        /// <summary>
        /// Gets the communication channel of the network topology node.
        /// </summary>
        /// <value>
        /// The communication channel of the network topology node.
        /// </value>
        public IFdtNetworkTopologyNodeCommChannel CommChannel
        {
            get
            {
                return commChannel;
            }
        }

        /// <summary>
        /// Gets the the name of communication channel.
        /// </summary>
        /// <value>
        /// The name of the communication channel.
        /// </value>
        public string CommChannelName
        {
            get
            {
                return commChannel.Name;
            }
        }

        /// <summary>
        /// Gets the existing device.
        /// </summary>
        /// <value>
        /// The existing device found to be online.
        /// </value>
        public IFdtNetworkTopologyNodeDtm ExistingDevice
        {
            get
            {
                return existingDevice;
            }
        }

        /// <summary>
        /// Gets the device tag.
        /// </summary>
        /// <value>
        /// The device tag.
        /// </value>
        public abstract string DeviceTag { get; }

        /// <summary>
        /// Gets the hardware revision.
        /// </summary>
        /// <value>
        /// The hardware revision.
        /// </value>
        public IDeviceIdentificationItem HardwareRevision
        {
            get
            {
                // Unlike BusProtocolId, this returns null when the scan reported no hardware
                // revision, so callers must check for null.
                var hardwareRevisions = PhysicalDeviceIdentifications.Where(physicalDeviceIdentification => physicalDeviceIdentification.Id == "IdHardwareRevision");
                return hardwareRevisions.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the host.
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        public IFdtContainerHost Host
        {
            get
            {
                return host;
            }
        }

        /// <summary>
        /// Gets or sets the linked FDT scan task (information is shared across the scan task )
        /// </summary>
        /// <value>
        /// The linked scan task.
        /// </value>
        public IScanTaskItem LinkedScanTask { get; set; }

        /// <summary>
        /// Gets the matching device types.
        /// </summary>
        /// <value>
        /// The matching device types.
        /// </value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "OK here.")]
        public ReadOnlyCollection<IMatchingDtmDeviceType> MatchingDeviceTypes { get; protected set; }

        /// <summary>
        /// Gets or sets the new network topology node which is generated for this scanning result.
        /// </summary>
        /// <value>
        /// The new device.
        /// </value>
        public IFdtNetworkTopologyNodeDtm NewDevice { get; set; }

        /// <summary>
        /// Gets the offline tag.
        /// </summary>
        /// <value>
        /// The offline tag.
        /// </value>
        public string OfflineTag
        {
            get
            {
                // "-" is shown for devices that were found online but have no matching device in
                // the project.
                return ExistingDevice != null ? ExistingDevice.Tag : "-";
            }
        }

        /// <summary>
        /// Gets or sets the selected matching device type.
        /// </summary>
        /// <value>
        /// The selected matching device type.
        /// </value>
        public IMatchingDtmDeviceType SelectedMatchingDeviceType { get; set; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        public IDeviceIdentificationItem SerialNumber
        {
            get
            {
                // Returns null when no serial number was reported. If duplicates exist, only the
                // first is used.
                var serialNumbers = PhysicalDeviceIdentifications.Where(physicalDeviceIdentification => physicalDeviceIdentification.Id == "IdSerialNumber");
                return serialNumbers.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets a value indicating whether [silent].
        /// </summary>
        /// <value><c>true</c> if [silent]; otherwise, <c>false</c>.</value>
        public bool Silent { get; private set; }

        /// <summary>
        /// Gets the physical device identifications.
        /// </summary>
        /// <value>
        /// The physical device identifications.
        /// </value>
        public abstract ReadOnlyCollection<IDeviceIdentificationItem> PhysicalDeviceIdentifications { get; }

        /// <summary>
        /// Gets or sets the state of the scan result item.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public IScanResultItemState State { get; set; }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer is not needed, so it is suppressed and never
            // runs a second pass.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the logging details.
        /// </summary>
        /// <returns>
        /// The logging details.
        /// </returns>
        public string GetLoggingDetails()
        {
            var loggingDetailBuilder = new LoggingDetailBuilder();
            loggingDetailBuilder.AppendScanResultItem(this);
            return loggingDetailBuilder.ToString();
        }

        /// <summary>
        /// Performs the action for the selected scan result item.
        /// </summary>
        public void PerformAction()
        {
            // What runs depends on the state at call time. State and its SelectedAction must both
            // be set before calling.
            this.State.SelectedAction.PerformAction();
        }

        /// <summary>
        /// Sets the matching device types.
        /// </summary>
        /// <param name="matchingDeviceTypes">The matching device types.</param>
        internal void SetMatchingDeviceTypes(ReadOnlyCollection<IMatchingDtmDeviceType> matchingDeviceTypes)
        {
            // Replaces the whole collection rather than merging it. SelectedMatchingDeviceType is
            // not reset here.
            MatchingDeviceTypes = matchingDeviceTypes;
        }

        private IFdtNetworkTopologyNodeCommChannel commChannel;
        private bool disposed;
        private IFdtNetworkTopologyNodeDtm existingDevice;
        private IFdtContainerHost host;
        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing. Only the first managed dispose releases the state.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The state is disposed before the references are cleared. After this, Host,
                    // CommChannel and ExistingDevice return null, and CommChannelName can no
                    // longer be read.
                    this.State.Dispose();
                    this.host = null;
                    this.existingDevice = null;
                    this.commChannel = null;
                }
            }

            // The flag is set for both paths, so a finalizer run after a plain dispose will not
            // touch State.
            this.disposed = true;
        }
    }
}
