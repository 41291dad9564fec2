using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Holds the protocol handlers by protocol id.
    /// </summary>
    [CLSCompliant(false)]
    public interface IProtocolHandlerRegistry
    {
        /// <summary>
        /// Gets the handler of a protocol id (ignoring case); an unknown id gets a handler of unknown protocols.
        /// </summary>
        IProtocolHandler GetProtocolHandlerByProtocolId(string protocolId);
    }
}
