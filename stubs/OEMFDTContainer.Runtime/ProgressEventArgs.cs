// Stand-in for the FDT container runtime's progress notification (OEMFDTContainer.Runtime.ProgressEventArgs).
namespace OEMFDTContainer.Runtime
{
    using System;

    /// <summary>Progress reported by the runtime.</summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>Gets or sets a value indicating whether the progress is to be shown (false: finished).</summary>
        public bool Show { get; set; }

        /// <summary>Gets or sets the progress text.</summary>
        public string Message { get; set; }

        /// <summary>Gets or sets the progress in percent.</summary>
        public int Progress { get; set; }
    }
}
