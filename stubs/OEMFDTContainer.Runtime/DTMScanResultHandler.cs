// Stand-in for the FDT container runtime's callback of a scan.
namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// Called with a (progress or final) result of a scan of a DTM's channel.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="dtmId">The id of the communication DTM that scanned.</param>
    /// <param name="result">The result.</param>
    public delegate void DTMScanResultHandler(object sender, string dtmId, ScanResult result);
}
