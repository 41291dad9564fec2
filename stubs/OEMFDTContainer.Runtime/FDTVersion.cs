// Stand-in for the FDT container runtime's FDT version of a DTM type.
namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// The FDT version a DTM type supports.
    /// </summary>
    public class FDTVersion
    {
    }
}
