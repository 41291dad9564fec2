using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The task that scans channels.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanTaskItem : ITaskItem
    {
        /// <summary>
        /// Adds a channel to scan; channels are added before the task starts.
        /// </summary>
        /// <param name="commChannel">The channel.</param>
        /// <returns>The scan of the channel.</returns>
        IScanTaskItemChannel AddCommChannel(IFdtNetworkTopologyNodeCommChannel commChannel);
    }
}
