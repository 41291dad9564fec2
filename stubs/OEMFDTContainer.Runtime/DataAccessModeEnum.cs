// Stand-in for the FDT container runtime's project access modes (OEMFDTContainer.Runtime.DataAccessModeEnum).
namespace OEMFDTContainer.Runtime
{
    /// <summary>How a project is opened.</summary>
    public enum DataAccessModeEnum
    {
        /// <summary>Read and write access.</summary>
        ReadWrite,
    }
}
