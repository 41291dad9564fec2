// Stand-in for the FDT container runtime's DTM callback interceptor (OEMFDTContainer.Runtime.Callbacks.IDTMCallbackInterceptor).
namespace OEMFDTContainer.Runtime.Callbacks
{
    using Jigfdt.Fdt100;

    /// <summary>Lets the frame put itself between a DTM and its container.</summary>
    public interface IDTMCallbackInterceptor
    {
        /// <summary>Gets the container the DTM is to call instead of the given one.</summary>
        IFdtContainer GetEnvironment(string dtmId, IFdtContainer fdtContainer);

        /// <summary>Hands over the manipulator of the DTM state machine.</summary>
        void SetStatemachine(IDTMStatemachineManipulator stateMachineManipulator);
    }
}
