using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An identification item of a device or DTM device type, as the protocol handlers compare them.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDeviceIdentificationItem
    {
        /// <summary>
        /// Gets the id (the identification name, e.g. IdManufacturer).
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Gets the value as shown.
        /// </summary>
        string DisplayValue { get; }

        /// <summary>
        /// Gets the identification attribute.
        /// </summary>
        IIdentAttributeItem IdentAttributeItem { get; }

        /// <summary>
        /// Gets whether the value is an integer bigger than or equal to the other's.
        /// </summary>
        bool IsValueBiggerOrEqualAsInteger(IDeviceIdentificationItem identificationValue);

        /// <summary>
        /// Gets whether the value is a version bigger than or equal to the other's.
        /// </summary>
        bool IsValueBiggerOrEqualAsVersion(IDeviceIdentificationItem identificationValue);

        /// <summary>
        /// Gets whether the other item matches.
        /// </summary>
        bool Match(IDeviceIdentificationItem itemToCheck);
    }
}
