namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Scan result item for FDT 2 devices.
    /// </summary>
    [CLSCompliant(false)]
    public class ScanResultItem2 : ScanResultItem
    {
        /// <summary>
        /// The scan info may be null. Both overrides below then fall back to empty results instead
        /// of throwing.
        /// </summary>
        private readonly global::Fdt.Dtm.DeviceScanInfo deviceScanInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResultItem2"/> class.
        /// </summary>
        /// <param name="host">The container host.</param>
        /// <param name="commChannel">The communication channel.</param>
        /// <param name="address">The device address.</param>
        /// <param name="silent">Whether the item is silent.</param>
        /// <param name="deviceScanInfo">The device scan info.</param>
        public ScanResultItem2(IFdtContainerHost host, IFdtNetworkTopologyNodeCommChannel commChannel, string address, bool silent, global::Fdt.Dtm.DeviceScanInfo deviceScanInfo)
            : base(host, commChannel, address, silent)
        {
            this.deviceScanInfo = deviceScanInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResultItem2"/> class.
        /// </summary>
        /// <param name="host">The container host.</param>
        /// <param name="commChannel">The communication channel.</param>
        /// <param name="address">The device address.</param>
        /// <param name="silent">Whether the item is silent.</param>
        /// <param name="deviceScanInfo">The device scan info.</param>
        /// <param name="existingDevice">The existing device.</param>
        public ScanResultItem2(IFdtContainerHost host, IFdtNetworkTopologyNodeCommChannel commChannel, string address, bool silent, global::Fdt.Dtm.DeviceScanInfo deviceScanInfo, IFdtNetworkTopologyNodeDtm existingDevice)
            : base(host, commChannel, address, silent, existingDevice)
        {
            this.deviceScanInfo = deviceScanInfo;
        }

        /// <summary>
        /// Gets the device scan info.
        /// </summary>
        public global::Fdt.Dtm.DeviceScanInfo DeviceScanInfo
        {
            get { return this.deviceScanInfo; }
        }

        /// <summary>
        /// Gets the device tag.
        /// </summary>
        public override string DeviceTag
        {
            get
            {
                // With no scan info, the tag is empty rather than null, so callers can compare it
                // directly.
                if (this.deviceScanInfo == null)
                {
                    return string.Empty;
                }

                return this.deviceScanInfo.Tag.Value;
            }
        }

        /// <summary>
        /// Gets the physical device identifications.
        /// </summary>
        public override ReadOnlyCollection<IDeviceIdentificationItem> PhysicalDeviceIdentifications
        {
            get
            {
                if (this.deviceScanInfo != null)
                {
                    IProtocolHandlerRegistry registry = this.Host.ProtocolHandlerRegistry;
                    Guid protocolId = this.deviceScanInfo.ProtocolId;
                    // The handler is looked up by the protocol id's string form, so it must be
                    // registered under that same string.
                    IProtocolHandler protocolHandler = registry.GetProtocolHandlerByProtocolId(protocolId.ToString());
                    // An unknown protocol, or no scan info, gives an empty collection rather than
                    // null.
                    if (protocolHandler != null)
                    {
                        return protocolHandler.GetPhysicalDeviceIdentifications(this.deviceScanInfo);
                    }
                }

                // A new empty collection is built on each call, so callers may not rely on getting
                // the same instance back.
                return new ReadOnlyCollection<IDeviceIdentificationItem>(new Collection<IDeviceIdentificationItem>());
            }
        }
    }
}
