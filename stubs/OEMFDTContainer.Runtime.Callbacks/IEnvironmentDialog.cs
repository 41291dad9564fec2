// Stand-in for the FDT container runtime's modal DTM window (OEMFDTContainer.Runtime.Callbacks.IEnvironmentDialog).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>A dialog opened for a DTM.</summary>
    public interface IEnvironmentDialog
    {
    }
}
