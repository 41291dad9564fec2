// Stand-in for the FDT container runtime's state of a scan answer: final or progress.
namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// Whether a scan answer is the final one or a progress answer.
    /// </summary>
    public enum ResultState
    {
        /// <summary>The final answer.</summary>
        FINISHED,

        /// <summary>A progress answer; more follow.</summary>
        PROGRESS,
    }
}
