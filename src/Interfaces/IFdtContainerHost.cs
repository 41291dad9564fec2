namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// The host of the FDT container: the application's base host with the container's factories,
    /// managers and settings.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerHost : IBaseHost
    {
        /// <summary>
        /// Gets the factory of the objects the container runtime calls back.
        /// </summary>
        IFdtContainerContextFactory ContextFactory { get; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the manager of the stored DTM catalog.
        /// </summary>
        IFdtDtmCatalogManager FdtDtmCatalogManager { get; }

        /// <summary>
        /// Gets the manager of the stored projects.
        /// </summary>
        IFdtProjectManager FdtProjectManager { get; }

        /// <summary>
        /// Gets the container's own user interface.
        /// </summary>
        IFdtUIHost FdtUserInterface { get; }

        /// <summary>
        /// Gets the registry of the protocol handlers.
        /// </summary>
        IProtocolHandlerRegistry ProtocolHandlerRegistry { get; }

        /// <summary>
        /// Gets the configuration of the container runtime.
        /// </summary>
        IFdtContainerConfiguration RuntimeFrameConfiguration { get; }

        /// <summary>
        /// Gets the factory of the wrappers of runtime objects.
        /// </summary>
        IFdtContainerWrapperFactory WrapperFactory { get; }

        /// <summary>
        /// Gets the callback the embedding program handed in, or null.
        /// </summary>
        IOemCallback OemCallback { get; }

        /// <summary>
        /// Gets how often a request to a device is repeated when it fails.
        /// </summary>
        int CommunicationRetries { get; }

        /// <summary>
        /// Gets the limits of the network topology.
        /// </summary>
        IFdtTopologyConfiguration FdtTopologyConfiguration { get; }

        /// <summary>
        /// Gets a value indicating whether the FDT 1.2 callbacks of the DTMs go through the container's interceptor.
        /// </summary>
        bool InterceptDtmCallbacks { get; }

        /// <summary>
        /// Sets a value given on the command line; keys are matched ignoring case.
        /// </summary>
        /// <param name="key">The name of the value.</param>
        /// <param name="value">The value.</param>
        void SetCommandLineValue(string key, string value);
    }
}
