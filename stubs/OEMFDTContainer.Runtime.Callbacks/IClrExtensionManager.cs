// Stand-in for the FDT container runtime's CLR extension manager callback (OEMFDTContainer.Runtime.Callbacks.IClrExtensionManager).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Loads CLR extensions of DTMs.</summary>
    public interface IClrExtensionManager
    {
    }
}
