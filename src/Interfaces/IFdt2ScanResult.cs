using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The result of an FDT 2.0 scan.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdt2ScanResult
    {
        /// <summary>
        /// Gets the scan information of the devices found.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<global::Fdt.Dtm.DeviceScanInfo> ScanInfos { get; }
    }
}
