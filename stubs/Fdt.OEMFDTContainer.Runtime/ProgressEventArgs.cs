// Stand-in for the progress notification with a progress type (Fdt.OEMFDTContainer.Runtime) (Fdt.OEMFDTContainer.Runtime.ProgressEventArgs).
namespace Fdt.OEMFDTContainer.Runtime
{
    /// <summary>The progress notification with a progress type (Fdt.OEMFDTContainer.Runtime).</summary>
    public class ProgressEventArgs : global::OEMFDTContainer.Runtime.ProgressEventArgs
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="progressType">The kind of progress.</param>
        /// <param name="progress">The progress in percent.</param>
        /// <param name="message">The text.</param>
        /// <param name="show">True to show the progress.</param>
        public ProgressEventArgs(ProgressType progressType, int progress, string message, bool show)
        {
            this.Type = progressType;
            this.Progress = progress;
            this.Message = message;
            this.Show = show;
        }

        /// <summary>The kinds of progress.</summary>
        public enum ProgressType
        {
            /// <summary>Progress of a parameter operation.</summary>
            ParameterProgress,
        }

        /// <summary>Gets the kind of progress.</summary>
        public ProgressType Type { get; private set; }
    }
}
