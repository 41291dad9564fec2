namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// The registered protocol handlers.
    /// </summary>
    [CLSCompliant(false)]
    public interface IProtocolHandlerRegistry
    {
        /// <summary>
        /// Gets the handler of a protocol.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <returns>The handler, or <c>null</c>.</returns>
        IProtocolHandler GetProtocolHandlerByProtocolId(string protocolId);
    }
}
