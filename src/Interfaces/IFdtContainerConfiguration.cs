namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The configuration of the container runtime.
    /// </summary>
    public interface IFdtContainerConfiguration
    {
        /// <summary>
        /// Gets the configuration as XML, as handed to the runtime.
        /// </summary>
        string RuntimeFrameConfigurationXml { get; }

        /// <summary>
        /// Closes the configuration file.
        /// </summary>
        /// <param name="saveIfDirty">True to save changed settings first.</param>
        void Close(bool saveIfDirty);
    }
}
