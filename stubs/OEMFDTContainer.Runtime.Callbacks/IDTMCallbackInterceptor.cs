// Stand-in for the FDT container runtime's DTM callback interceptor (OEMFDTContainer.Runtime.Callbacks.IDTMCallbackInterceptor).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Lets the frame put itself between a DTM and its container.</summary>
    public interface IDTMCallbackInterceptor
    {
    }
}
