namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The identification of a device as read at one time.
    /// </summary>
    [CLSCompliant(false)]
    public interface IPhysicalDeviceIdentification
    {
        /// <summary>
        /// Gets the id of the stored identification.
        /// </summary>
        long Id { get; }

        /// <summary>
        /// Gets the DTM node of the device.
        /// </summary>
        IFdtNetworkTopologyNodeDtm NetworkTopologyNodeDtm { get; }

        /// <summary>
        /// Gets the identification items.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> IdentificationItems { get; }

        /// <summary>
        /// Gets the device types of the catalog that match the identification.
        /// </summary>
        ReadOnlyCollection<IMatchingDtmDeviceType> MatchingDeviceTypes { get; }

        /// <summary>
        /// Gets the identification item with an id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The item, or <c>null</c>.</returns>
        IDeviceIdentificationItem GetIdentificationItem(string id);
    }
}
