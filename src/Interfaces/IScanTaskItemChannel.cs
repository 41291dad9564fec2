using System;
using System.Collections.ObjectModel;
using System.Threading;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The scan of one communication channel within a scan task.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanTaskItemChannel
    {
        /// <summary>
        /// Gets the scanned channel.
        /// </summary>
        IFdtNetworkTopologyNodeCommChannel CommChannel { get; }

        /// <summary>
        /// Gets a value indicating whether the scan of the channel was canceled.
        /// </summary>
        bool IsCanceled { get; }

        /// <summary>
        /// Gets a value indicating whether the scan request was sent and its answer is awaited.
        /// </summary>
        bool IsScanResponsePending { get; }

        /// <summary>
        /// Gets the progress of the channel's scan.
        /// </summary>
        IProgressItem ProgressItem { get; }

        /// <summary>
        /// Gets the event set when the answer to the scan request arrived.
        /// </summary>
        AutoResetEvent ScanResponseArrived { get; }

        /// <summary>
        /// Cancels the scan of the channel.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Adds the devices found on the channel, compared with the project, to a collection.
        /// </summary>
        /// <param name="collection">The collection of the scan results.</param>
        void FillScanResult(Collection<IScanResultItem> collection);

        /// <summary>
        /// Reads the identification of the found devices online.
        /// </summary>
        void ReadIdentificationFromDevices();

        /// <summary>
        /// Sends the scan request on the channel.
        /// </summary>
        void SendScanRequestOnChannel();
    }
}
