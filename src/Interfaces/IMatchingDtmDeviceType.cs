namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A device type that matches a device identification.
    /// </summary>
    public interface IMatchingDtmDeviceType
    {
    }
}
