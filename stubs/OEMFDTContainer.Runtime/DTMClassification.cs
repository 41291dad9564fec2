// Stand-in for the FDT container runtime's classification of an FDT 1.2 DTM (OEMFDTContainer.Runtime.DTMClassification).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's classification of an FDT 1.2 DTM.</summary>
    public class DTMClassification
    {
    }
}
