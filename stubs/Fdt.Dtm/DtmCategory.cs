// Stand-in for the FDT 2 category of a DTM (Fdt.Dtm.DtmCategory).
namespace Fdt.Dtm
{
    /// <summary>The FDT 2 category of a DTM.</summary>
    public enum DtmCategory
    {
        /// <summary>A device DTM.</summary>
        Device,

        /// <summary>A communication DTM.</summary>
        Comm,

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
