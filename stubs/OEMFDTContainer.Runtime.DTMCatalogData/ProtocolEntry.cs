// Stand-in for the FDT container runtime's catalog row of a protocol (OEMFDTContainer.Runtime.DTMCatalogData.ProtocolEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    using System;

    /// <summary>The FDT container runtime's catalog row of a protocol.</summary>
    public class ProtocolEntry
    {
        /// <summary>Gets or sets the protocol id.</summary>
        public Guid ProtocolId { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the device types requiring the protocol.</summary>
        public DeviceTypeInfoEntry[] DevicesRequiringProtocol { get; set; }

        /// <summary>Gets or sets the device types supporting the protocol.</summary>
        public DeviceTypeInfoEntry[] DevicesSupportingProtocol { get; set; }
    }
}
