// Stand-in for the FDT 1.2 events a DTM raises to the frame.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 events a DTM raises to the frame.
    /// </summary>
    public interface IDtmEvents
    {
        /// <summary>Called by a DTM: OnScanResponse.</summary>
        void OnScanResponse(string invokeId, string response);

        /// <summary>Called by a DTM: OnApplicationClosed.</summary>
        void OnApplicationClosed(string invokeId);

        /// <summary>Called by a DTM: OnChannelFunctionChanged.</summary>
        void OnChannelFunctionChanged(string systemTag, string channelPath);

        /// <summary>Called by a DTM: OnDownloadFinished.</summary>
        void OnDownloadFinished(string invokeId, bool success);

        /// <summary>Called by a DTM: OnFunctionChanged.</summary>
        void OnFunctionChanged(string systemTag);

        /// <summary>Called by a DTM: OnInvokedFunctionFinished.</summary>
        void OnInvokedFunctionFinished(string invokeId, bool success);

        /// <summary>Called by a DTM: OnNavigation.</summary>
        void OnNavigation(string systemTag);

        /// <summary>Called by a DTM: OnOnlineStateChanged.</summary>
        void OnOnlineStateChanged(string systemTag, bool onlineState);

        /// <summary>Called by a DTM: OnParameterChanged.</summary>
        void OnParameterChanged(string systemTag, string parameter);

        /// <summary>Called by a DTM: OnPreparedToRelease.</summary>
        void OnPreparedToRelease(string systemTag);

        /// <summary>Called by a DTM: OnPreparedToReleaseCommunication.</summary>
        void OnPreparedToReleaseCommunication(string systemTag);

        /// <summary>Called by a DTM: OnPrint.</summary>
        void OnPrint(string systemTag, string functionCall);

        /// <summary>Called by a DTM: OnProgress.</summary>
        void OnProgress(string systemTag, string title, short percent, bool show);

        /// <summary>Called by a DTM: OnUploadFinished.</summary>
        void OnUploadFinished(string invokeId, bool success);
    }
}
