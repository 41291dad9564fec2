// Stand-in for the FDT container runtime's operation phase (OEMFDTContainer.Runtime.OperationPhaseEnum).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's operation phase.</summary>
    public enum OperationPhaseEnum
    {
        /// <summary>Data Exchange.</summary>
        Data_Exchange,

        /// <summary>Identification.</summary>
        Identification,

        /// <summary>PI Configuration.</summary>
        PI_Configuration,

        /// <summary>Simulation.</summary>
        Simulation,

        /// <summary>Startup.</summary>
        Startup,

        /// <summary>Start Up.</summary>
        Start_Up,
    }
}
