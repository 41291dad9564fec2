using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The host of the FDT container: its managers, factories and user interface.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerHost : IBaseHost
    {
        /// <summary>
        /// Gets the factory of the wrappers.
        /// </summary>
        IFdtContainerWrapperFactory WrapperFactory { get; }

        /// <summary>
        /// Gets the protocol handlers.
        /// </summary>
        IProtocolHandlerRegistry ProtocolHandlerRegistry { get; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets how often a request to a device is repeated when it fails.
        /// </summary>
        int CommunicationRetries { get; }
    }
}
