// Stand-in for the FDT container runtime's result of an FDT 1.2 scan.
using System.Collections.Generic;

namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// The result of an FDT 1.2 scan: the scan answer's XML and the devices found.
    /// </summary>
    public class Fdt12xScanResult : ScanResult
    {
        /// <summary>Gets the devices found.</summary>
        public List<ScanIdentificationInfo> ScanIdentificationInfos { get; } = new List<ScanIdentificationInfo>();

        /// <summary>Gets or sets the scan answer's XML.</summary>
        public string XmlScanResult { get; set; }

        /// <summary>Gets or sets whether the answer is protocol independent.</summary>
        public bool IsProtocolIndependent { get; set; }

        /// <summary>Gets or sets the protocol information of the answer.</summary>
        public string ProtocolInfo { get; set; }
    }
}
