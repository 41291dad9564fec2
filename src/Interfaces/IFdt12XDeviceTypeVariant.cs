namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// A variant of an FDT 1.2 device type.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdt12XDeviceTypeVariant
    {
        /// <summary>
        /// See base class interface.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string OrderCode { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string Variant { get; }
    }
}
