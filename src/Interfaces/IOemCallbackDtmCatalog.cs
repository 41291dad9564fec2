namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// The callbacks into the OEM application about the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IOemCallbackDtmCatalog
    {
        /// <summary>
        /// Tells whether a device type of the catalog is offered.
        /// </summary>
        /// <param name="dtmDeviceType">The device type.</param>
        /// <returns>True to offer it.</returns>
        bool DtmDeviceTypeFilter(IDtmDeviceTypeInfo dtmDeviceType);
    }
}
