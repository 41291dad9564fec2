using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using LANLAVAN.BRAMENO.Progress;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The catalog of installed DTM device types.
    /// </summary>
    public interface IDtmCatalog : LANLAVAN.BRAMENO.Progress.IProgressProvider, IDisposable
    {
        /// <summary>
        /// Gets every device type.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypes { get; }

        /// <summary>
        /// Gets the device types that can sit under the Host PC: the communication DTMs.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypesRoot { get; }

        /// <summary>
        /// Gets the DTM catalog counters.
        /// </summary>
        DtmCatalogCounters DtmCatalogCounters { get; }

        /// <summary>
        /// Gets the FDT container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets a value indicating whether the catalog is busy (updating).
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Gets the last write time.
        /// </summary>
        DateTime LastWriteTime { get; }

        /// <summary>
        /// Gets the wrapper factory.
        /// </summary>
        IFdtContainerWrapperFactoryDtmCatalog WrapperFactory { get; }

        /// <summary>
        /// Get logging details(bool write device type information, iprogress item progress item.
        /// </summary>
        string GetLoggingDetails(bool writeDeviceTypeInformation, IProgressItem progressItem);

        /// <summary>
        /// Query dtm device type by dtm type info provider(idtm type info provider dtm device type info provider.
        /// </summary>
        IDtmDeviceTypeInfo QueryDtmDeviceTypeByDtmTypeInfoProvider(IDtmTypeInfoProvider dtmDeviceTypeInfoProvider);

        /// <summary>
        /// Query dtm protocols(string filter expression, string sort.
        /// </summary>
        ReadOnlyCollection<IDtmProtocol> QueryDtmProtocols(string filterExpression, string sort);

        /// <summary>
        /// Returns a new list read from storage, not the in-memory table used during updates.
        /// </summary>
        List<UpdateTimeSpanTableItem> ReadUpdateTimeSpanTable();

        /// <summary>
        /// Save(.
        /// </summary>
        void Save();
    }
}
