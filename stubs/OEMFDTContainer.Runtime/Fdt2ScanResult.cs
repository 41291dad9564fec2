// Stand-in for the FDT container runtime's result of an FDT 2.0 scan.
using System.Collections.Generic;
using Fdt.Dtm;

namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// The result of an FDT 2.0 scan: the devices found.
    /// </summary>
    public class Fdt2ScanResult : ScanResult
    {
        /// <summary>Gets the devices found.</summary>
        public IList<DeviceScanInfo> ScanInfos { get; } = new List<DeviceScanInfo>();
    }
}
