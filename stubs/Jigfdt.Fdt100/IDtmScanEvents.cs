// Stand-in for the FDT 1.2 scan events of DTMs.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 scan events of DTMs.
    /// </summary>
    public interface IDtmScanEvents
    {
        /// <summary>Called by a DTM: OnScanHardwareResponse.</summary>
        void OnScanHardwareResponse(string invokeId, string response);

        /// <summary>Called by a DTM: OnScanResponse.</summary>
        void OnScanResponse(string invokeId, string response);
    }
}
