// Stand-in for the events of the FDT container runtime's open project (OEMFDTContainer.Runtime.FrameProjectEvents).
namespace OEMFDTContainer.Runtime
{
    using System;

    /// <summary>The events of the FDT container runtime's open project.</summary>
    public class FrameProjectEvents
    {
        /// <summary>Raised when the project's data changed: sender.</summary>
        public event Action<object> DataChanged;

        /// <summary>Raised on progress.</summary>
        public event ProgressEventHandler Progress;

        /// <summary>Raised when the lock of the project changes: sender, locked, user.</summary>
        public event Action<object, bool, UserInformation> LockChanged;

        internal void OnDataChanged(object sender)
        {
            this.DataChanged?.Invoke(sender);
        }

        internal void OnProgress(object sender, ProgressEventArgs args)
        {
            this.Progress?.Invoke(sender, args);
        }
    }
}
