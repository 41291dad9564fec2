using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A DTM of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmInfo
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the vendor.
        /// </summary>
        IDtmVendor Vendor { get; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the date.
        /// </summary>
        string DtmDate { get; }

        /// <summary>
        /// Gets the FDT version.
        /// </summary>
        Version FdtVersion { get; }
    }
}
