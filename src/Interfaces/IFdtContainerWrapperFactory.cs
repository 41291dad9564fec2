namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// Makes the wrappers of runtime objects.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerWrapperFactory
    {
        /// <summary>
        /// Wraps an identification value.
        /// </summary>
        /// <param name="identAttribute">The attribute.</param>
        /// <returns>The wrapper.</returns>
        IIdentAttributeItem CreateIdentAttribute(IdentAttribute identAttribute);

        /// <summary>
        /// Wraps the runtime's identification of a device found by a scan.
        /// </summary>
        IScanIdentificationInfo CreateScanIdentificationInfo(ScanIdentificationInfo scanIdentificationInfo);
    }
}
