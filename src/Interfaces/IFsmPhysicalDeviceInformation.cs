using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The device an online reader talks to.
    /// </summary>
    public interface IFsmPhysicalDeviceInformation
    {
        /// <summary>
        /// Gets the bus address.
        /// </summary>
        string BusAddress { get; }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        string DeviceTag { get; }
    }
}
