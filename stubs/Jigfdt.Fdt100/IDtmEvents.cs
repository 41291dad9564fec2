// Stand-in for the FDT 1.2 events a DTM raises to its container (Jigfdt.Fdt100.IDtmEvents).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 events a DTM raises to its container.
    /// </summary>
    public interface IDtmEvents
    {
        /// <summary>OnScanResponse.</summary>
        void OnScanResponse(string invokeId, string response);

        /// <summary>OnApplicationClosed.</summary>
        void OnApplicationClosed(string invokeId);

        /// <summary>OnChannelFunctionChanged.</summary>
        void OnChannelFunctionChanged(string systemTag, string channelPath);

        /// <summary>OnDownloadFinished.</summary>
        void OnDownloadFinished(string invokeId, bool success);

        /// <summary>OnFunctionChanged.</summary>
        void OnFunctionChanged(string systemTag);

        /// <summary>OnInvokedFunctionFinished.</summary>
        void OnInvokedFunctionFinished(string invokeId, bool success);

        /// <summary>OnNavigation.</summary>
        void OnNavigation(string systemTag);

        /// <summary>OnOnlineStateChanged.</summary>
        void OnOnlineStateChanged(string systemTag, bool onlineState);

        /// <summary>OnParameterChanged.</summary>
        void OnParameterChanged(string systemTag, string parameter);

        /// <summary>OnPreparedToRelease.</summary>
        void OnPreparedToRelease(string systemTag);

        /// <summary>OnPreparedToReleaseCommunication.</summary>
        void OnPreparedToReleaseCommunication(string systemTag);

        /// <summary>OnPrint.</summary>
        void OnPrint(string systemTag, string functionCall);

        /// <summary>OnProgress.</summary>
        void OnProgress(string systemTag, string title, short percent, bool show);

        /// <summary>OnUploadFinished.</summary>
        void OnUploadFinished(string invokeId, bool success);
    }
}
