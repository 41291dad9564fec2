namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The type information of a DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmTypeInfoProvider
    {
        /// <summary>
        /// Gets the name of the device type.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the protocols the DTM needs.
        /// </summary>
        IEnumerable<global::Fdt.BusCategory> RequiredProtocols { get; }

        /// <summary>
        /// Gets the vendor.
        /// </summary>
        string Vendor { get; }
    }
}
