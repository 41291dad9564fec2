// Stand-in for the FDT container runtime's custom bus address provider callback (OEMFDTContainer.Runtime.Callbacks.ICustomBusAddressProvider).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Provides custom bus addresses.</summary>
    public interface ICustomBusAddressProvider
    {
    }
}
