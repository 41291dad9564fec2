namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using global::Fdt.Deployment;
    using global::Fdt.Dtm;

    /// <summary>
    /// The type information of an FDT 2 DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdt2DtmTypeInfoProvider : IDtmTypeInfoProvider
    {
        /// <summary>
        /// See base class interface.
        /// </summary>
        string DtmInitData { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        DynamicClassReference DtmRef { get; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        string DtmRootPath { get; }
    }
}
