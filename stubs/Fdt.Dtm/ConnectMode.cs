// Stand-in for the FDT 2.0 mode in which a DTM goes online.
namespace Fdt.Dtm
{
    /// <summary>
    /// The mode in which a DTM goes online.
    /// </summary>
    public enum ConnectMode
    {
        /// <summary>Online to scan its channels.</summary>
        Scan,
    }
}
