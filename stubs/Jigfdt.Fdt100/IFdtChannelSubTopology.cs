// Stand-in for the FDT 1.2 interface of a channel that scans its sub topology.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// A channel that scans for the devices under it.
    /// </summary>
    public interface IFdtChannelSubTopology
    {
        /// <summary>Starts a scan; the answer comes with the same invoke id.</summary>
        bool ScanRequest(string invokeId);
    }
}
