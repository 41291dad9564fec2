using System;
using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A device found by a scan of a channel, compared with the project.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanResultItem
    {
        /// <summary>
        /// Gets the identification items of the found device.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> PhysicalDeviceIdentifications { get; }
    }
}
