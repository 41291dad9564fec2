namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Scan result item for FDT 1.2.x devices.
    /// </summary>
    [CLSCompliant(false)]
    public class ScanResultItem12X : ScanResultItem
    {
        /// <summary>
        /// The identification info may be null. Both overrides below then fall back to empty
        /// results instead of throwing.
        /// </summary>
        private readonly IScanIdentificationInfo scanIdentificationInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResultItem12X"/> class.
        /// </summary>
        /// <param name="host">The container host.</param>
        /// <param name="commChannel">The communication channel.</param>
        /// <param name="address">The device address.</param>
        /// <param name="silent">Whether the item is silent.</param>
        /// <param name="scanIdentificationInfo">The scan identification info.</param>
        public ScanResultItem12X(IFdtContainerHost host, IFdtNetworkTopologyNodeCommChannel commChannel, string address, bool silent, IScanIdentificationInfo scanIdentificationInfo)
            : base(host, commChannel, address, silent)
        {
            this.scanIdentificationInfo = scanIdentificationInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResultItem12X"/> class.
        /// </summary>
        /// <param name="host">The container host.</param>
        /// <param name="commChannel">The communication channel.</param>
        /// <param name="address">The device address.</param>
        /// <param name="silent">Whether the item is silent.</param>
        /// <param name="scanIdentificationInfo">The scan identification info.</param>
        /// <param name="existingDevice">The existing device.</param>
        public ScanResultItem12X(IFdtContainerHost host, IFdtNetworkTopologyNodeCommChannel commChannel, string address, bool silent, IScanIdentificationInfo scanIdentificationInfo, IFdtNetworkTopologyNodeDtm existingDevice)
            : base(host, commChannel, address, silent, existingDevice)
        {
            this.scanIdentificationInfo = scanIdentificationInfo;
        }

        /// <summary>
        /// Gets the device tag.
        /// </summary>
        public override string DeviceTag
        {
            get
            {
                // With no identification info, the tag is empty rather than null, so callers can
                // compare it directly.
                if (this.scanIdentificationInfo != null)
                {
                    return this.scanIdentificationInfo.IdDeviceTag.Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the physical device identifications.
        /// </summary>
        public override ReadOnlyCollection<IDeviceIdentificationItem> PhysicalDeviceIdentifications
        {
            get
            {
                if (this.scanIdentificationInfo != null)
                {
                    // The handler is looked up by the protocol id's string form, so it must be
                    // registered under that same string.
                    IProtocolHandler protocolHandler = this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(this.scanIdentificationInfo.ProtocolId.ToString());
                    // An unknown protocol, or no identification info, gives an empty collection
                    // rather than null.
                    if (protocolHandler != null)
                    {
                        return protocolHandler.GetPhysicalDeviceIdentifications(this.scanIdentificationInfo);
                    }
                }

                // A new empty collection is built on each call, so callers may not rely on getting
                // the same instance back.
                return new ReadOnlyCollection<IDeviceIdentificationItem>(new Collection<IDeviceIdentificationItem>());
            }
        }

        /// <summary>
        /// Gets the scan identification info.
        /// </summary>
        public IScanIdentificationInfo ScanIdentificationInfo
        {
            get { return this.scanIdentificationInfo; }
        }
    }
}
