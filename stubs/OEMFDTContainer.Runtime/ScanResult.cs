// Stand-in for the FDT container runtime's result of a scan.
namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// The result of a scan.
    /// </summary>
    public class ScanResult
    {
        /// <summary>
        /// How a scan ended.
        /// </summary>
        public enum resultStateEnum
        {
            /// <summary>Canceled.</summary>
            resultStateCanceled,

            /// <summary>Successful.</summary>
            resultStateSuccessful,

            /// <summary>Failed.</summary>
            resultStateFailed,
        }

        /// <summary>
        /// Gets or sets how the scan ended.
        /// </summary>
        public resultStateEnum ResultState { get; set; }
    }
}
