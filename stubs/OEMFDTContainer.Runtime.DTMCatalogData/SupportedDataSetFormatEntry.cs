// Stand-in for the FDT container runtime's catalog row of a data set format a device type supports (OEMFDTContainer.Runtime.DTMCatalogData.SupportedDataSetFormatEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    using System;

    /// <summary>The FDT container runtime's catalog row of a data set format a device type supports.</summary>
    public class SupportedDataSetFormatEntry
    {
        /// <summary>Gets or sets the id.</summary>
        public Guid ID { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the support level.</summary>
        public string SupportLevel { get; set; }

        /// <summary>Gets or sets the device type.</summary>
        public DeviceTypeInfoEntry DeviceTypeSupportingFormat { get; set; }
    }
}
