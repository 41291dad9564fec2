// Stand-in for the FDT container runtime's progress notification handler (OEMFDTContainer.Runtime.ProgressEventHandler).
namespace OEMFDTContainer.Runtime
{
    /// <summary>Handles progress reported by the runtime.</summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The progress.</param>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs args);
}
