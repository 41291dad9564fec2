// Stand-in for the FDT 2 bus category (Fdt.BusCategory).
namespace Fdt
{
    using System;

    /// <summary>A fieldbus protocol.</summary>
    public class BusCategory
    {
        /// <summary>Gets or sets the protocol name.</summary>
        public string ProtocolName { get; set; }

        /// <summary>Gets or sets the protocol id.</summary>
        public Guid ProtocolId { get; set; }
    }
}
