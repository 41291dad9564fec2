namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// One value of a device identification.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDeviceIdentificationItem
    {
        /// <summary>
        /// Gets the value as shown.
        /// </summary>
        string DisplayValue { get; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the identification attribute that matches the value.
        /// </summary>
        IIdentAttributeItem IdentAttributeItem { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        string Value { get; }
    }
}
