// Stand-in for the FDT container runtime's multi-user environment callback (OEMFDTContainer.Runtime.Callbacks.IMultiUserEnvironment).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>The multi-user environment.</summary>
    public interface IMultiUserEnvironment
    {
    }
}
