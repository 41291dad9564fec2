namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The vendor of a device.
    /// </summary>
    public interface IDtmDeviceVendor
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }
    }
}
