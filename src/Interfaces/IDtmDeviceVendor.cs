using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The vendor of a device type.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmDeviceVendor
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }
    }
}
