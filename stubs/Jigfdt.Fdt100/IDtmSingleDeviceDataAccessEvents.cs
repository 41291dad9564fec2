// Stand-in for the FDT 1.2 device data access events (Jigfdt.Fdt100.IDtmSingleDeviceDataAccessEvents).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 device data access events.
    /// </summary>
    public interface IDtmSingleDeviceDataAccessEvents
    {
        /// <summary>OnDeviceItemListChanged.</summary>
        void OnDeviceItemListChanged(string systemTag);

        /// <summary>OnItemListResponse.</summary>
        void OnItemListResponse(string invokeId, string response);

        /// <summary>OnReadResponse.</summary>
        void OnReadResponse(string invokeId, string response);

        /// <summary>OnWriteResponse.</summary>
        void OnWriteResponse(string invokeId, string response);
    }
}
