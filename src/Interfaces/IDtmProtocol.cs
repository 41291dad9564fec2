using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A protocol a DTM device type supports or requires.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmProtocol
    {
        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        Guid ProtocolId { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }
    }
}
