// Stand-in for the FDT 1.2 events of single device data access.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 events of single device data access.
    /// </summary>
    public interface IDtmSingleDeviceDataAccessEvents
    {
        /// <summary>Called by a DTM: OnDeviceItemListChanged.</summary>
        void OnDeviceItemListChanged(string systemTag);

        /// <summary>Called by a DTM: OnItemListResponse.</summary>
        void OnItemListResponse(string invokeId, string response);

        /// <summary>Called by a DTM: OnReadResponse.</summary>
        void OnReadResponse(string invokeId, string response);

        /// <summary>Called by a DTM: OnWriteResponse.</summary>
        void OnWriteResponse(string invokeId, string response);
    }
}
