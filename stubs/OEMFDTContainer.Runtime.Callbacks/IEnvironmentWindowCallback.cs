// Stand-in for the FDT container runtime's window callback (OEMFDTContainer.Runtime.Callbacks.IEnvironmentWindowCallback).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Called back by a window opened for a DTM.</summary>
    public interface IEnvironmentWindowCallback
    {
    }
}
