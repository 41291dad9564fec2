namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A help entry of a device type.
    /// </summary>
    [CLSCompliant(false)]
    public interface IHelpInfo
    {
        /// <summary>
        /// Gets the help.
        /// </summary>
        string Help { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the label.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Gets the LCID.
        /// </summary>
        string Lcid { get; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        string Parameters { get; }
    }
}
