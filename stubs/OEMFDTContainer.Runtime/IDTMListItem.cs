// Stand-in for the FDT container runtime's DTM of a project (OEMFDTContainer.Runtime.IDTMListItem).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Drawing;

    /// <summary>The FDT container runtime's DTM of a project.</summary>
    public interface IDTMListItem
    {
        /// <summary>Gets the DTM id.</summary>
        string DTMID { get; }

        /// <summary>Gets or sets the tag.</summary>
        string TAG { get; set; }

        /// <summary>Gets the device type.</summary>
        TypeInfoProvider DTMTypeInfo { get; }

        /// <summary>Gets the icon.</summary>
        Icon DeviceIcon { get; }

        /// <summary>Opens the DTM.</summary>
        /// <returns>The proxy of the open DTM.</returns>
        IDTMProxy OpenDTM();

        /// <summary>Gets the bus address of the DTM for a protocol as text.</summary>
        /// <param name="protocolId">The protocol.</param>
        /// <returns>The address.</returns>
        string GetDeviceAddressAsString(Guid protocolId);
    }
}
