namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// The type information of an FDT 1.2 DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdt12XDtmTypeInfoProvider : IDtmTypeInfoProvider
    {
        /// <summary>
        /// See base class interface.
        /// </summary>
        DTMClassification Classification { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        int IdVersion { get; }
    }
}
