using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A classification of a device type.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmDeviceClassification
    {
        /// <summary>
        /// Gets the classification.
        /// </summary>
        string Classification { get; }
    }
}
