using System;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Creates the wrappers of the runtime's objects.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerWrapperFactory
    {
        /// <summary>
        /// Wraps a runtime identification attribute.
        /// </summary>
        IIdentAttributeItem CreateIdentAttribute(IdentAttribute identAttribute);

        /// <summary>
        /// Wraps the runtime's identification of a device found by a scan.
        /// </summary>
        IScanIdentificationInfo CreateScanIdentificationInfo(ScanIdentificationInfo scanIdentificationInfo);
    }
}
