using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The result of an FDT 1.2 scan.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdt12XScanResult
    {
        /// <summary>
        /// Gets the identifications of the devices found.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IScanIdentificationInfo> ScanIdentificationInfos { get; }
    }
}
