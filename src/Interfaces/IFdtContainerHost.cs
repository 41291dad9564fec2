namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The host of the FDT container: the base host plus the FDT user interface and the
    /// callback of the embedding program.
    /// </summary>
    public interface IFdtContainerHost : IBaseHost
    {
        /// <summary>
        /// Gets the FDT user interface.
        /// </summary>
        IFdtUIHost FdtUserInterface { get; }

        /// <summary>
        /// Gets the callback the embedding program handed in, or null.
        /// </summary>
        IOemCallback OemCallback { get; }
    }
}
