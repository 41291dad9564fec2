using System;
using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A device found by a scan of a channel, compared with the project.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanResultItem
    {
        /// <summary>
        /// Gets the identification items of the found device.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> PhysicalDeviceIdentifications { get; }

        /// <summary>
        /// Gets the bus address of the found device.
        /// </summary>
        string Address { get; }

        /// <summary>
        /// Gets the protocol id of the found device.
        /// </summary>
        string BusProtocolId { get; }

        /// <summary>
        /// Gets the channel the device was found on.
        /// </summary>
        IFdtNetworkTopologyNodeCommChannel CommChannel { get; }

        /// <summary>
        /// Gets the tag of the found device.
        /// </summary>
        string DeviceTag { get; }

        /// <summary>
        /// Gets the DTM node of the project at the device's address, or <c>null</c>.
        /// </summary>
        IFdtNetworkTopologyNodeDtm ExistingDevice { get; }

        /// <summary>
        /// Gets or sets the DTM node added for the device, or <c>null</c>.
        /// </summary>
        IFdtNetworkTopologyNodeDtm NewDevice { get; set; }

        /// <summary>
        /// Gets or sets the DTM device type chosen for the device.
        /// </summary>
        IMatchingDtmDeviceType SelectedMatchingDeviceType { get; set; }

        /// <summary>
        /// Gets or sets the scan task started for the device after it was added, or null.
        /// </summary>
        IScanTaskItem LinkedScanTask { get; set; }

        /// <summary>
        /// Gets a value indicating whether the scan asks the user nothing.
        /// </summary>
        bool Silent { get; }

        /// <summary>
        /// Carries out the action chosen for the device.
        /// </summary>
        void PerformAction();
    }
}
