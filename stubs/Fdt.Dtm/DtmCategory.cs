// Stand-in for the FDT 2.0 category of a DTM.
namespace Fdt.Dtm
{
    /// <summary>
    /// The category of a DTM.
    /// </summary>
    public enum DtmCategory
    {
        /// <summary>A device DTM.</summary>
        Device,

        /// <summary>A communication DTM.</summary>
        Comm,

        /// <summary>A communication DTM (the same as <see cref="Comm"/>).</summary>
        Communication = Comm,

        /// <summary>A gateway DTM.</summary>
        Gateway,

        /// <summary>A slave DTM.</summary>
        Slave,

        /// <summary>A master DTM.</summary>
        Master,

        /// <summary>A frontend DTM.</summary>
        Frontend,

        /// <summary>Another category.</summary>
        C,
    }
}
