// Stand-in for the FDT 2.0 bus category (protocol) of a channel.
using System;

namespace Fdt
{
    /// <summary>
    /// A protocol a channel supports.
    /// </summary>
    public class BusCategory
    {
        /// <summary>Gets or sets the protocol id.</summary>
        public Guid ProtocolId { get; set; }
    }
}
