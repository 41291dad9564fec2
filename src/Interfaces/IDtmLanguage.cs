namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A language of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmLanguage
    {
        /// <summary>
        /// Gets the device type.
        /// </summary>
        IDtmDeviceTypeInfo DeviceType { get; }

        /// <summary>
        /// Gets the DTM catalog.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets the FDT container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the LCID.
        /// </summary>
        string Lcid { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the two-letter ISO code of the language.
        /// </summary>
        string LanguageCode { get; }
    }
}
