using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The vendor of a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmVendor
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }
    }
}
