// Stand-in for the FDT container runtime's catalog row of a data set format (OEMFDTContainer.Runtime.DTMCatalogData.DataSetFormatEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    using System;

    /// <summary>The FDT container runtime's catalog row of a data set format.</summary>
    public class DataSetFormatEntry
    {
        /// <summary>Gets or sets the id.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the device types using the format.</summary>
        public DeviceTypeInfoEntry[] DeviceTypesUsingFormat { get; set; }
    }
}
