namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A device type of the DTM catalog.
    /// </summary>
    public interface IDtmDeviceTypeInfo
    {
        /// <summary>
        /// Gets the name of the device type.
        /// </summary>
        string Name { get; }
    }
}
