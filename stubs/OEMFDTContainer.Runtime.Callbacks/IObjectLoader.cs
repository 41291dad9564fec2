// Stand-in for the FDT container runtime's loader of FDT 2 DTM objects (OEMFDTContainer.Runtime.Callbacks.IObjectLoader).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Loads the objects of FDT 2 DTMs.</summary>
    public interface IObjectLoader
    {
    }
}
