// Stand-in for the FDT container runtime's DTM state machine manipulator (OEMFDTContainer.Runtime.Callbacks.IDTMStatemachineManipulator).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Changes the state machine the runtime keeps for a DTM.</summary>
    public interface IDTMStatemachineManipulator
    {
    }
}
