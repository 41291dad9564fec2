// Stand-in for the FDT 1.2 scan events (Jigfdt.Fdt100.IDtmScanEvents).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 scan events.
    /// </summary>
    public interface IDtmScanEvents
    {
        /// <summary>OnScanHardwareResponse.</summary>
        void OnScanHardwareResponse(string invokeId, string response);

        /// <summary>OnScanResponse.</summary>
        void OnScanResponse(string invokeId, string response);
    }
}
