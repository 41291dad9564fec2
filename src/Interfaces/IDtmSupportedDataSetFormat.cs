namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A data set format that a device type of the DTM catalog supports.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmSupportedDataSetFormat
    {
        /// <summary>
        /// See base class interface.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string SupportLevel { get; }
    }
}
