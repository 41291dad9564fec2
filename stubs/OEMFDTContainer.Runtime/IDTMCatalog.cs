// Stand-in for the FDT container runtime's DTM catalog (OEMFDTContainer.Runtime.IDTMCatalog).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>The FDT container runtime's DTM catalog.</summary>
    public interface IDTMCatalog : IDisposable
    {
        /// <summary>Gets the events.</summary>
        DTMCatalogEvents Events { get; }

        /// <summary>Gets a value indicating whether the installed DTMs changed since the last update.</summary>
        bool DTMInstallationChanged { get; }

        /// <summary>Starts an update of the catalog.</summary>
        void Update();

        /// <summary>Stops a running update.</summary>
        void StopUpdate();

        /// <summary>Saves the catalog.</summary>
        void Save();

        /// <summary>Queries device types.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DeviceTypeInfoEntry> DeviceTypeQuery(string filterExpression, string sort);

        /// <summary>Finds the device type of an identification.</summary>
        /// <param name="deviceIdentInfo">The identification.</param>
        /// <returns>The entry.</returns>
        DeviceTypeInfoEntry DeviceTypeQuery(global::Fdt.Dtm.DeviceIdentInfo deviceIdentInfo);

        /// <summary>Queries the device types of a protocol.</summary>
        /// <param name="requiredProtocol">The protocol.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DeviceTypeInfoEntry> DeviceTypeByProtocolQuery(global::Fdt.BusCategory requiredProtocol);

        /// <summary>Queries the device types supporting a data set format.</summary>
        /// <param name="formatId">The format.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DeviceTypeInfoEntry> DeviceTypeSupportingDataSetFormatQuery(Guid formatId);

        /// <summary>Queries the device types using a data set format.</summary>
        /// <param name="formatId">The format.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DeviceTypeInfoEntry> DeviceTypeUsingDataSetFormatQuery(Guid formatId);

        /// <summary>Queries data set formats.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DataSetFormatEntry> DataSetFormatQuery(string filterExpression, string sort);

        /// <summary>Queries device classifications.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DeviceClassificationEntry> DeviceClassificationQuery(string filterExpression, string sort);

        /// <summary>Queries device identifications.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DeviceIdentificationEntry> DeviceIdentificationQuery(string filterExpression, string sort);

        /// <summary>Queries device vendors.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DeviceVendorEntry> DeviceVendorQuery(string filterExpression, string sort);

        /// <summary>Queries DTMs.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DtmInfoEntry> DTMInfoQuery(string filterExpression, string sort);

        /// <summary>Queries protocols.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<ProtocolEntry> ProtocolQuery(string filterExpression, string sort);

        /// <summary>Queries DTM types.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DTMTypeEntry> DTMTypeQuery(string filterExpression, string sort);

        /// <summary>Queries DTM vendors.</summary>
        /// <param name="filterExpression">The filter.</param>
        /// <param name="sort">The sort order.</param>
        /// <returns>The entries.</returns>
        IEnumerable<DTMVendorEntry> DTMVendorQuery(string filterExpression, string sort);

        /// <summary>Queries the identifications of a device type for a protocol.</summary>
        /// <param name="deviceTypeId">The device type.</param>
        /// <param name="requiredProtocol">The protocol.</param>
        /// <returns>The identifications.</returns>
        global::Fdt.Dtm.DeviceIdentInfo[] DeviceIdentInfoByProtocolQuery(Guid deviceTypeId, global::Fdt.BusCategory requiredProtocol);
    }
}
