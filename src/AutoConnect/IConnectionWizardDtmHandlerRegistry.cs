namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    /// <summary>
    /// Keeps the connection wizard's DTM handlers by DTM name.
    /// </summary>
    public interface IConnectionWizardDtmHandlerRegistry
    {
        /// <summary>
        /// Gets the handler registered for a DTM name.
        /// </summary>
        /// <param name="dtmName">The DTM name.</param>
        /// <returns>The handler, or null.</returns>
        IConnectionWizardDtmHandler GetDtmHandlerByDtmName(string dtmName);

        /// <summary>
        /// Registers a handler under its DTM name.
        /// </summary>
        /// <param name="handler">The handler.</param>
        void RegisterDtmHandler(IConnectionWizardDtmHandler handler);

        /// <summary>
        /// Removes the handler registered under the DTM name of a handler.
        /// </summary>
        /// <param name="handler">The handler.</param>
        void RemoveDtmHandler(IConnectionWizardDtmHandler handler);

        /// <summary>
        /// Removes the handler registered under a DTM name.
        /// </summary>
        /// <param name="dtmName">The DTM name.</param>
        void RemoveDtmHandler(string dtmName);
    }
}
