using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A DTM device type with its quality level for a physical device.
    /// </summary>
    [CLSCompliant(false)]
    public interface IMatchingDtmDeviceType
    {
        /// <summary>
        /// Gets the DTM device type.
        /// </summary>
        IDtmDeviceTypeInfo DtmDeviceTypeInfo { get; }

        /// <summary>
        /// Gets the quality level (1 best).
        /// </summary>
        int Quality { get; }

        /// <summary>
        /// Gets whether the device type is compatible with the device.
        /// </summary>
        bool IsCompatible { get; }

        /// <summary>
        /// Gets how the quality level was found.
        /// </summary>
        string GetQualityDeterminationDetails();
    }
}
