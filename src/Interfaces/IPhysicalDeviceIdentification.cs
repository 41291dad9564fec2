namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// The identification of a device as read at one time.
    /// </summary>
    [CLSCompliant(false)]
    public interface IPhysicalDeviceIdentification
    {
        /// <summary>
        /// Gets the ID of the stored identification.
        /// </summary>
        long Id { get; }

        /// <summary>
        /// Gets the DTM node of the device.
        /// </summary>
        IFdtNetworkTopologyNodeDtm NetworkTopologyNodeDtm { get; }
    }
}
