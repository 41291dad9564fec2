// Stand-in for the FDT container runtime's DTM window (OEMFDTContainer.Runtime.Callbacks.IEnvironmentWindow).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>A window opened for a DTM.</summary>
    public interface IEnvironmentWindow
    {
    }
}
