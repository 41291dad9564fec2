// Stand-in for the events of the FDT container runtime's topology (OEMFDTContainer.Runtime.TopologyEvents).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The events of the FDT container runtime's topology.</summary>
    public class TopologyEvents
    {
        /// <summary>Raised on progress.</summary>
        public event ProgressEventHandler Progress;

        internal void OnProgress(object sender, ProgressEventArgs args)
        {
            this.Progress?.Invoke(sender, args);
        }
    }
}
