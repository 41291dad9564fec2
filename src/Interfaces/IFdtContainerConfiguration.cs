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
    }
}
